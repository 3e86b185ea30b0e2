/*
 * Drives one map button for a fixed location id. UpdateTravelButton looks up and caches the
 * location. It then sets the label, interactivity, lock and here icons and a pulsing expand effect
 * from whether the location is unlocked, already pressed or current. Travel acts on the cached
 * location, so it does nothing until UpdateTravelButton has found one.
 */
using UnityEngine.UI;
using UnityEngine;

public class TravelButton : GameClass
{
    public LocationID locationID;
    public Text locationName;
    public Transform lockIcon;
    public Transform hereIcon;
    public Image icon;
    public Button locationButton;
    public Expandable expandable;
    private Location activeLocation;

    public void Travel()
    {
        if (activeLocation != null)
        {
            activeLocation.PressLocation();
            GetLevelManager().Travel(activeLocation);
            UpdateTravelButton();
        }
    }

    public void UpdateTravelButton()
    {
        activeLocation = GetLevelManager().FindLocationById(locationID);

        if (activeLocation != null)
        {
            bool isLocationActive = false;
            // The current location's button gets the here icon and is made non-interactive, so it
            // cannot start travel to where the player already is.
            if (activeLocation.locationID == GetLevelManager().activeLocation.locationID)
            {
                isLocationActive = true;
            }

            locationName.text = activeLocation.locationName;

            if (activeLocation.IsLocationUnlocked())
            {
                // An unlocked location pulses until it is pressed. Travel calls PressLocation
                // before refreshing, so the refresh sees the press.
                if (activeLocation.IsLocationPressed())
                {
                    expandable.StopConstantExpand();
                }
                else
                {
                    expandable.StartConstantExpand();
                }

                if (isLocationActive)
                {
                    SetButtonInactive();
                    lockIcon.gameObject.SetActive(false);
                    hereIcon.gameObject.SetActive(true);
                }
                else
                {
                    SetButtonActive();
                    lockIcon.gameObject.SetActive(false);
                    hereIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                SetButtonInactive();
                lockIcon.gameObject.SetActive(true);
                hereIcon.gameObject.SetActive(false);
            }
        }
    }

    void SetButtonActive()
    {
        locationButton.interactable = true;
        icon.sprite = GetUIManager().activeLocationButton;
    }

    void SetButtonInactive()
    {
        locationButton.interactable = false;
        icon.sprite = GetUIManager().inactiveLocationButton;
    }
}
