/*
 * Drives the boss-kill panel, which either celebrates a fresh kill or shows overall boss progress,
 * depending on the flag set through SetFromBossKill before UpdatePanel runs. Progress is read from
 * the next boss distance, at one boss per 100 units, and from kill checks at 5, 10 and 17 kills
 * that light or darken three rewards. The roster of boss icons marks each boss as defeated or
 * still to fight. Villain mode picks the evil roster and skull art, and otherwise the good roster
 * and heart art is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossKillUI : UIMaster 
{
    public Expandable expandable;
    public UICharacterIcon[] characterIcons;
    public Text[] characterText;
    public Expandable[] characterExpandable;
    public Text bossPointAmount;

    public Transform skullIcon;
    public Transform heartIcon;

    public Transform newLocationPanel;
    public Transform bossCountPanel;
    public Text newLocationText;
    public Text bossCountText;
    public Image itemRewardIcon;
    public Image gemRewardIcon;
    public Image skullRewardIcon;
    public Image heartRewardIcon;

    public Expandable bossPointReward;
    public Expandable gemReward;
    public Expandable itemReward;

    public Text bossPointText;
    public Text gemText;
    public Text itemText;

    public Text bossPointQuantityText;
    public Text gemQuantityText;
    public Text itemQuantityText;

    /// <summary>
    /// Chooses between the new-location panel with a flashing reward and the boss-count panel; it
    /// keeps its last set value between calls.
    /// </summary>
    bool fromBossKill = false;

    public void SetFromBossKill(bool newFromBossKill)
    {
        fromBossKill = newFromBossKill;
    }

    public void SetLocationText()
    {
        // Looks up the location 100 units short of the next boss distance. It is listed only while
        // still locked, and "None" is shown otherwise or when no location is found.
        Location newLocation = GetLevelManager ().GetLocationByDistance (GetEntityManager ().GetNextBossDistance () - 100, InVillainMode ());
        Location secondLocation = null;
        string newLocationStr = string.Empty;
        if (newLocation != null) {
            secondLocation = newLocation.secondLocation;
            if (newLocation.IsLocationUnlocked () == false) {
                newLocationStr = newLocation.locationName;
                // The second location is appended unless it is already unlocked or is one of the
                // two seasonal locations.
                if (
                    secondLocation != null
                    && secondLocation.IsLocationUnlocked () == false
                    && secondLocation.locationID != LocationID.EvilSeasonal
                    && secondLocation.locationID != LocationID.GoodSeasonal
                    ) {
                    newLocationStr = newLocationStr + ", " + secondLocation.locationName;
                }
            } else {
                newLocationStr = "None";
            }
		} else {
			newLocationStr = "None";
		}
		newLocationText.text = newLocationStr;
    }

    public override void UpdatePanel()
    {
        bossPointAmount.text = "+" + GetGameManager().GetUnearnedBossPoints();

        if (InVillainMode())
        {
            skullIcon.gameObject.SetActive(true);
            heartIcon.gameObject.SetActive(false);
            skullRewardIcon.gameObject.SetActive(true);
            heartRewardIcon.gameObject.SetActive(false);
        }else
        {
            skullIcon.gameObject.SetActive(false);
            heartIcon.gameObject.SetActive(true);
            skullRewardIcon.gameObject.SetActive(false);
            heartRewardIcon.gameObject.SetActive(true);
        }

        // Every reward starts as "Claimed". The blocks below overwrite this with "Unlocked" for a
        // reward reached by this kill, and with its kill target for one not yet reached; the later
        // assignment wins.
        bossPointText.text = "Claimed";
        gemText.text = "Claimed";
        itemText.text = "Claimed";

        if (fromBossKill)
        {
            // Only the first matching milestone flashes, because this is an else-if chain: a kill
            // that checks true at 5 never tests 10 or 17.
            if (GetEntityManager().CheckBossKill(5))
            {
                bossPointReward.StartConstantExpand();
                gemReward.StopConstantExpand();
                itemReward.StopConstantExpand();

                bossPointText.text = "Unlocked";
            }
            else if (GetEntityManager().CheckBossKill(10))
            {
                bossPointReward.StopConstantExpand();
                gemReward.StartConstantExpand();
                itemReward.StopConstantExpand();

                gemText.text = "Unlocked";
            }
            else if (GetEntityManager().CheckBossKill(17))
            {
                bossPointReward.StopConstantExpand();
                gemReward.StopConstantExpand();
                itemReward.StartConstantExpand();

                itemText.text = "Unlocked"; 
            }
            newLocationPanel.gameObject.SetActive(true);
            bossCountPanel.gameObject.SetActive(false);
        }
        else
        {
            bossCountPanel.gameObject.SetActive(true);
            newLocationPanel.gameObject.SetActive(false);
        }

        
        // Bosses killed are the hundreds in the next boss distance minus one. For example,
        // distance 400 gives "From killing 3 bosses", and distance 200 gives the singular "1
        // boss".
        if(GetEntityManager().GetNextBossDistance() / 100 - 1 == 1)
        {
            bossCountText.text = "From killing " + 1 + " boss";
        }else
        {
            bossCountText.text = "From killing " + (GetEntityManager().GetNextBossDistance() / 100 - 1) + " bosses";
        }

        // A reward whose kill target is not yet reached gets a darkened icon and hides its
        // quantity text.
        if (GetEntityManager().CheckGreaterBossKill(5))
        {
            bossPointQuantityText.gameObject.SetActive(true);
            heartRewardIcon.color = Color.white;
            skullRewardIcon.color = Color.white;
        }
        else
        {
            bossPointQuantityText.gameObject.SetActive(false);

            bossPointText.text = "5 Kills";

            heartRewardIcon.color = Color.black;
            skullRewardIcon.color = Color.black;
        }
        if (GetEntityManager().CheckGreaterBossKill(10))
        {
            gemQuantityText.gameObject.SetActive(true);
            gemRewardIcon.color = Color.white;
        }
        else
        {
            gemQuantityText.gameObject.SetActive(false);

            gemText.text = "10 Kills";
            gemRewardIcon.color = Color.black;
        }
        if (GetEntityManager().CheckGreaterBossKill(17))
        {
            itemQuantityText.gameObject.SetActive(true);
            itemRewardIcon.color = Color.white;
        }
        else
        {
            itemQuantityText.gameObject.SetActive(false);

            itemText.text = "17 Kills";
            itemRewardIcon.color = Color.black;
        }

        itemRewardIcon.sprite = GetItemManager().GetBossKillItem().itemIcon;

        for (int a = 0; a < characterIcons.Length; a++)
        {
            // bosses is indexed by the icon index, so each icon shows the boss at the same
            // position in the roster.
            PlayerEntity[] bosses = GetEntityManager().goodBosses;
            if (InVillainMode())
            {
                bosses = GetEntityManager().evilBosses;
            }

            // The icon at index distance / 100 - 2 is the most recently defeated boss, and it
            // flashes only after a fresh kill; at distance 400, index 2 flashes.
            if ((GetEntityManager().GetNextBossDistance() / 100) - 2 == a)
            {
                if (fromBossKill)
                {
                    characterExpandable[a].StartConstantExpand();
                }
                else
                {
                    characterExpandable[a].StopConstantExpand();
                }
            }else
            {
                characterExpandable[a].StopConstantExpand();
            }

            // Indices below distance / 100 - 1 count as defeated and are drawn in white, and the
            // rest are drawn in black with "Fight"; at distance 400, indices 0 to 2 are defeated.
            if ((GetEntityManager().GetNextBossDistance() / 100) - 1 > a)
            {
                characterIcons[a].SetImageWithColor(bosses[a].GetSkeleton(), Color.white);
                characterText[a].text = "Defeated";
            }
            else
            {
                characterIcons[a].SetImageWithColor(bosses[a].GetSkeleton(), Color.black);
                characterText[a].text = "Fight";
            }
        }
    }
}
