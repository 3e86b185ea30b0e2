/*
 * Fills a tab with two character cards: the character currently offered for purchase, and the next
 * player character. When there is no next character, the second card falls back to the primary
 * player. UpdatePanel sets names, descriptions, cost or unlocked holders and icons for both cards.
 * SetButtons only calls UpdatePanel, so page changes redraw the tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockCharacterUI : UITab
{
    public UICharacterIcon characterIcon;
    public UICharacterIcon nextCharacterIcon;
    public Text characterName;
    public Text characterDesc;
    public Transform costHolder;
    public Transform unlockedHolder;

    public Text nextCharacterName;
    public Text nextCharacterCost;
    public Text nextCharacterDesc;

    public Transform nextUnlockedHolder;
    public Transform nextCostHolder;

    public Skeleton GetNextSkeleton()
    {
        PlayerEntity playerEntity = GetEntityManager().GetNextPlayerCharacter();

        if (playerEntity != null)
        {
            return playerEntity.GetSkeleton();
        }

        return GetEntityManager().GetPrimaryPlayer().GetSkeleton();
    }

    /// <summary>
    /// Returns null when nothing is purchasable, and SetImage then leaves the icon unchanged.
    /// </summary>
    public Skeleton GetSkeleton()
    {
        PlayerEntity playerEntity = GetEntityManager().GetPurchasableCharacter();

        if (playerEntity != null)
        {
            return playerEntity.GetSkeleton();
        }

        return null;
    }

    public override void SetButtons()
    {
        UpdatePanel();
    }

    public override void UpdatePanel()
    {
        PlayerEntity playerEntity = GetEntityManager().GetPurchasableCharacter();
        PlayerEntity nextPlayerEntity = GetEntityManager().GetNextPlayerCharacter();

        if (nextPlayerEntity == null)
        {
            nextPlayerEntity = GetEntityManager().GetPrimaryPlayer();
        }

        // With no purchasable character, the top card keeps whatever it showed before.
        if (playerEntity != null)
        {
            if (playerEntity.IsPlayerPurchased())
            {
                characterDesc.text = playerEntity.GetEntityName() + " has been freed.";
                costHolder.gameObject.SetActive(false);
                unlockedHolder.gameObject.SetActive(true);
            }
            else
            {
                if (InVillainMode())
                {
                    characterDesc.text = "Permanently unlock " + playerEntity.GetEntityName() + ", a powerful villain.";
                }
                else
                {
                    characterDesc.text = "Permanently unlock " + playerEntity.GetEntityName() + ", a powerful hero.";
                }

                costHolder.gameObject.SetActive(true);
                unlockedHolder.gameObject.SetActive(false);
            }

            characterName.text = playerEntity.GetEntityName();
            characterIcon.SetImage(GetSkeleton());
        }

        // GetNextSkeleton applies the same fallback to the primary player as nextPlayerEntity, so
        // the icon and the text describe the same character.
        nextCharacterIcon.SetImage(GetNextSkeleton());
        if (nextPlayerEntity != null)
        {
            // The cost is shown as a negative gem amount, so a gemCost of 50 reads -50. It is set
            // even when the character is already unlocked and the cost holder is hidden.
            nextCharacterCost.text = "-" + nextPlayerEntity.gemCost;

            // An already unlocked next character switches the card to the all-freed message and
            // clears the name.
            if (nextPlayerEntity.IsUnlocked())
            {
                nextUnlockedHolder.gameObject.SetActive(true);
                nextCostHolder.gameObject.SetActive(false);
                nextCharacterDesc.text = "All your heroes have been freed.";
                nextCharacterName.text = string.Empty;
            }
            else
            {
                nextUnlockedHolder.gameObject.SetActive(false);
                nextCostHolder.gameObject.SetActive(true);
                nextCharacterDesc.text = "Unlock your next hero, now, using gems instead of gold.";
                nextCharacterName.text = nextPlayerEntity.GetEntityName();
            }
        }
        else
        {
            //No next playerEntity - We've unlocked everything.
            nextUnlockedHolder.gameObject.SetActive(true);
        }
    }
}
