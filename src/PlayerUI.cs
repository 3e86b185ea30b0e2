/*
 * Fills the hero detail panel from the selected PlayerEntity: name, description, class, rank
 * progress and the skin picker. UpdatePanel reads all rank and skin state from the hero's saved
 * data and ends by rebuilding the skin panel. IncreaseRank pays gold and saves the rank, then
 * refreshes every panel through the UI manager. ChangeSkin saves the choice, asks the entity
 * manager to reset players, then fetches the hero again by ID before redrawing.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerUI : UIMaster
{
    [Space]
    public Expandable expandable;

    [Space]
    public PlayerEntity activePlayer;
    public Text playerName;
    public Text playerDesc;
    public Text playerClass;
    public Text playerRankText;
    public Text cost;
    public Text levelRequirement;
    public Text playerSide;
    public UICharacterIcon characterIcon;
    public Image currentRankIcon;
    public Image nextRankIcon;
    public Button nextRankButton;
    public Text rankDesc;

    [Space]

    public Text[] skinBonusText;
    public Button[] skinButtons;
    public UICharacterIcon[] skinCharacters;
    public Transform[] skinLocks;
    public Transform skinPanel;
    public RectTransform skinPanelInner;
    public RectTransform skinPanelOuter;
    public RectTransform buttonHolder;

    public void ChangeSkin(int number)
    {
        // entityID is copied before ResetPlayers so the hero can be found again afterwards.
        activePlayer.SetCurrentSkinNumber(number);

        EntityID id = activePlayer.entityID;

        GetEntityManager().ResetPlayers();

        // After the reset the panel reads from the entity the manager returns now, not from the
        // earlier reference.
        activePlayer = GetEntityManager().FindActivePlayerEntityByID(id);

        UpdatePanel();
    }

    public void UpdateSkinPanel()
    {
        if (activePlayer == null)
        {
            return;
        }

        if (activePlayer.DoesHeroHaveAlternativeSkin())
        {
            skinPanel.gameObject.SetActive(true);

            AltSkin[] skins = activePlayer.altSkins;

            // Every button is hidden first, so buttons beyond this hero's skin count stay hidden.
            // The arrays must hold at least as many slots as there are skins.
            foreach (var skinButton in skinButtons)
            {
                skinButton.gameObject.SetActive(false);
            }

            // Each skin adds 120 units of width; three skins give 470 inner and 500 outer.
            skinPanelInner.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 110+skins.Length * 120);
            skinPanelOuter.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 140 + skins.Length * 120);

            if (skins.Length>=3)
            {
                buttonHolder.anchoredPosition= new Vector2(-70,buttonHolder.anchoredPosition.y);
            }
            else
            {
                buttonHolder.anchoredPosition = new Vector2(0, buttonHolder.anchoredPosition.y);
            }

            for (int i = 0; i < skins.Length; i++)
            {
                if (i == 0)
                {
                    // Slot 0 is the default look, so it shows no bonus and the hero's base
                    // skeleton.
                    skinBonusText[i].text = "None";
                    skinCharacters[i].SetImage(GetEntityManager().FindPlayerByEntity(activePlayer.entityID).GetSkeleton());
                }
                else
                {
                    skinBonusText[i].text = skins[i].GetAltBonusDesc();
                    skinCharacters[i].SetImage(skins[i].GetSkeleton());
                }

                skinButtons[i].gameObject.SetActive(true);
                
                if (activePlayer.IsAltSkinUnlocked(i))
                {
                    skinLocks[i].gameObject.SetActive(false);
                    if (activePlayer.GetCurrentSkinNumber() == i)
                    {
                        // The skin in use is shown but cannot be clicked, so only other unlocked
                        // skins can be chosen.
                        skinButtons[i].interactable = false;
                    }
                    else
                    {
                        skinButtons[i].interactable = true;
                    }
                }
                else
                {
                    skinButtons[i].interactable = false;
                    skinLocks[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            skinPanel.gameObject.SetActive(false);
        }
    }

    public void IncreaseRank()
    {
        if (activePlayer != null)
        {
            // At max rank nothing happens and no notification is shown.
            if (activePlayer.ranks.Length-1>activePlayer.GetRankNumber())
            {
                // The checks run in the same order as CanRankUp so that the notification names the
                // first unmet condition.
                if (activePlayer.GetLevel()+1 >= activePlayer.GetRankLevelRequirement(activePlayer.GetRankNumber() + 1))
                {
                    if (GetGameManager().GetGold()>=activePlayer.GetRankGoldCost(activePlayer.GetRankNumber() + 1))
                    {
                        // Gold is deducted before SetRankNumber, which recalculates bonuses, and
                        // then every panel is redrawn.
                        GetGameManager().AddGold(activePlayer.GetRankGoldCost(activePlayer.GetRankNumber() + 1)*-1);
                        activePlayer.SetRankNumber(activePlayer.GetRankNumber() + 1);
                        GetUIManager().UpdatePanels();
                    }
                    else
                    {
                        GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gold);
                    }
                }
                else
                {
                    GetUIManager().ShowNotification(NotificationType.RankLevel);
                }
            }
        }
    }

    public void ShowRankHistory()
    {
        GetUIManager().ShowNotification(NotificationType.RankHistory, activePlayer);
    }

    public void SetActivePlayer(PlayerEntity newPlayerEntity)
    {
        activePlayer = newPlayerEntity;
    }

    public void ReturnToGame()
    {
        // The core UI opens only if no queued message was shown instead.
        if (!GetGameManager().TryToShowMessage())
        {
            GetUIManager().ShowCoreUI();
        }
    }

    public override void UpdatePanel()
    {
        if (activePlayer != null)
        {
            // Rank 0 has no icon.
            if (activePlayer.GetRankNumber()!=0)
            {
                currentRankIcon.gameObject.SetActive(true);
            }
            else
            {
                currentRankIcon.gameObject.SetActive(false);
            }

            // The last index of ranks is the top rank, so reaching it disables the button and
            // blanks the cost.
            if (activePlayer.ranks.Length-1<=activePlayer.GetRankNumber())
            {
                levelRequirement.text = "Max";
                cost.text = "N/A";
                rankDesc.text = "Hero is at max Rank";
                nextRankIcon.gameObject.SetActive(false);
                nextRankButton.interactable = false;
            }
            else
            {
                nextRankIcon.gameObject.SetActive(true);
                levelRequirement.text = "Lvl " + activePlayer.GetRankLevelRequirement(activePlayer.GetRankNumber() + 1);
                nextRankIcon.sprite = GetUIManager().GetRankSprite(activePlayer.GetRankNumber() + 1);
                cost.text = ConvertNumberToNiceNumber(activePlayer.GetRankGoldCost(activePlayer.GetRankNumber()+1));
                rankDesc.text = activePlayer.GetRankDescription(1);
                nextRankButton.interactable = true;
            }

            currentRankIcon.sprite = GetUIManager().GetRankSprite(activePlayer.GetRankNumber());
            playerName.text = activePlayer.GetEntityName();
            playerDesc.text = activePlayer.GetPlayerDesc();
            playerClass.text = activePlayer.GetPlayerCLass();
            characterIcon.SetImage(activePlayer.GetSkeleton());

            if (activePlayer.IsEvil())
            {
                playerSide.text = "Only affects Evil";
            }
            else
            {
                playerSide.text = "Only affects Good";
            }
            UpdateSkinPanel();
        }
    }
}
