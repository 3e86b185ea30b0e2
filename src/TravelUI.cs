/*
 * Refreshes the travel tab. It switches the seasonal backgrounds and event buttons on both maps
 * together and fills in the next location's name and distance. It then shows either the villain or
 * the hero map and refreshes only that map's travel buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class TravelUI : UITab
{
    public Transform evilMap;
    public Transform goodMap;
    public TravelButton[] goodTravelButtons;
    public TravelButton[] evilTravelButtons;

    public Text nextLocation;
    public Text nextLocationDistance;

    public Transform evilSeasonalBackground;
    public Transform goodSeasonalBackground;

    public Transform evilEventButton;
    public Transform goodEventButton;

    public override void UpdatePanel()
    {
        if (GetGameManager().IsSeasonalEventActive())
        {
            evilSeasonalBackground.gameObject.SetActive(true);
            goodSeasonalBackground.gameObject.SetActive(true);
        }
        else
        {
            evilSeasonalBackground.gameObject.SetActive(false);
            goodSeasonalBackground.gameObject.SetActive(false);
        }

        Location location = GetLevelManager().GetNextLocation();

        if(location != null)
        {
            nextLocation.text = "Next: " + location.locationName;
            // N0 formats with group separators and no decimals in the current culture, so 12345
            // reads 12,345 in English. The steps label uses a rich-text size tag.
            nextLocationDistance.text = location.GetLocationDistance().ToString("N0") + " <size=25>steps</size>";
        }
        else
        {
            nextLocation.text = "Next: None";
            nextLocationDistance.text = "N/A";
        }

        if (!GetGameManager().CanPlayerPlayEvents())
        {
            evilEventButton.gameObject.SetActive(false);
            goodEventButton.gameObject.SetActive(false);
        }
        else
        {
            evilEventButton.gameObject.SetActive(true);
            goodEventButton.gameObject.SetActive(true);
        }

        // Buttons on the hidden map are not refreshed here. They are brought up to date the next
        // time their map is shown.
        if (InVillainMode())
        {
            goodMap.gameObject.SetActive(false);
            evilMap.gameObject.SetActive(true);

            for (int i = 0; i < evilTravelButtons.Length; i++)
            {
                evilTravelButtons[i].UpdateTravelButton();
            }
        }
        else
        {
            goodMap.gameObject.SetActive(true);
            evilMap.gameObject.SetActive(false);

            for (int i = 0; i < goodTravelButtons.Length; i++)
            {
                goodTravelButtons[i].UpdateTravelButton();
            }
        }
    }
}
