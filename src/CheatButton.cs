/*
 * Represents one cheat slot in the cheat shop. Initialize binds the slot to the cheat at a list
 * position and fills in its name and description. UpdatePanel shows or hides the slot, previews
 * the cheat on a character icon, and sets the button sprite to lock, tick or cross. PressButton
 * buys or toggles the cheat and then refreshes the core UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatButton : GameClass
{
    public Cheat activeCheat;

    public Text cheatName;
    public Text cheatCost;
    public Transform cheatHolder;

    public Text cheatDesc;
    public UICharacterIcon characterIcon;

    public Button upgradeButton;

    /// <summary>
    /// A first press tries to buy the cheat. If the purchase goes through, the cheat is switched on
    /// at once, so the button goes straight from lock to tick. If gems fall short, Unlock shows its
    /// notice and the cheat stays locked and off.
    /// </summary>
    public void PressButton()
    {
        if (activeCheat.IsUnlocked() == false)
        {
            activeCheat.Unlock();
            if (activeCheat.IsUnlocked() == true)
            {
                activeCheat.Toggle();
            }
        }
        else
        {
            activeCheat.Toggle();
        }
        GetUIManager().coreUI.UpdatePanel();
    }

    public void UpdatePanel()
    {
        if (activeCheat != null)
        {
            gameObject.SetActive(true);

            if (characterIcon != null)
            {
                if (activeCheat.GetSkeleton() != null)
                {
                    characterIcon.SetImage(activeCheat.GetSkeleton());
                }
                else
                {
                    // Cheats without their own skeleton preview on the first player of the current
                    // side.
                    characterIcon.SetImage(GetEntityManager().GetFirstPlayerSkeleton(InVillainMode()));
                }
                // Each preview mirrors its cheat: half scale for the tiny cheat, a 2.5× head for
                // the big-head cheat, and a 180° turn for the upside-down cheat. Other slots get
                // normal scale, head size and rotation.
                if (activeCheat.cheatID == CheatID.CheatTiny)
                {
                    characterIcon.transform.localScale = new Vector3(50, 50, 50);
                }
                else
                {
                    characterIcon.transform.localScale = new Vector3(100, 100, 100);

                }
                if (activeCheat.cheatID == CheatID.CheatBigHead)
                {
                    characterIcon.head.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                }
                else
                {
                    characterIcon.head.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                if (activeCheat.cheatID == CheatID.CheatStarwars)
                {
                    characterIcon.SetToStarWars();
                }
                if (activeCheat.cheatID == CheatID.CheatCheekyMode)
                {
                    characterIcon.SetToCheeky(GetEntityManager().GetPrimaryPlayer().GetSkeleton());
                }
                if (activeCheat.cheatID == CheatID.CheatUpsideDown)
                {
                    characterIcon.transform.eulerAngles = new Vector3(0, 0, 180);
                }
                else
                {
                    characterIcon.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                if (activeCheat.cheatID == CheatID.CheatCrown)
                {
                    characterIcon.SetToCrown();
                }
                if (activeCheat.cheatID == CheatID.CheatFurries)
                {
                    characterIcon.SetToAnimal();
                }
            }
            cheatCost.text = "-" + ConvertNumberToNiceNumber(activeCheat.GetCost());
            // Once unlocked, the cost holder is hidden and the sprite shows whether the cheat is
            // on; until then the cost is visible and the lock sprite is used.
            if (activeCheat.IsUnlocked())
            {
                cheatHolder.gameObject.SetActive(false);
                if (activeCheat.IsCheatActive())
                {
                    upgradeButton.image.sprite = GetUIManager().tickSprite;
                }
                else
                {
                    upgradeButton.image.sprite = GetUIManager().crossSprite;
                }
            }
            else
            {
                cheatHolder.gameObject.SetActive(true);
                upgradeButton.image.sprite = GetUIManager().lockSprite;
            }
        }
        else
        {
            // A slot whose position is past the end of the cheat list is hidden.
            gameObject.SetActive(false);
        }
    }

    public void Initialize(int number)
    {
        // A position beyond the list gives null, and UpdatePanel then hides the slot.
        activeCheat = GetCheatManager().GetCheatByOrder(number);
        if (activeCheat != null)
        {
            cheatName.text = activeCheat.GetName();
            cheatDesc.text = activeCheat.GetDesc();
            if (characterIcon != null)
            {
                characterIcon.SetImage(activeCheat.GetSkeleton());
            }
        }
        UpdatePanel();
    }
}
