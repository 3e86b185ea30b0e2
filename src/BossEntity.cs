/*
 * Boss enemy that ties a boss kill to location unlocks, rewards and conversation flow. InRange
 * stops the boss, then either plays its conversation and starts the fight eight seconds later, or
 * starts the fight at once. BossStart clears the indestructible flag so damage can land. OnDead
 * updates the boss-kill panel, unlocks linked locations, counts the kill and refreshes the core
 * UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossEntity : EnemyEntity
{
    public PlayerEntity linkedPlayer;
    public Location linkedLocation;
    public Location linkedLocation2;

	public override void OnDead()
  {
        // This runs before the unlock steps below, so a location those steps unlock still reads as
        // locked when this text is built, and its name is shown.
        GetUIManager().bossKillUI.SetLocationText();

        if (linkedLocation != null && linkedLocation.IsLocationUnlocked() == false)
        {
            linkedLocation.UnlockLocation();
            GetUIManager().coreUI.SetTravelButtonToFlash();
        }
        
        if (linkedLocation2 != null && linkedLocation2.IsLocationUnlocked() == false)
        {
            linkedLocation2.UnlockLocation();
            GetUIManager().coreUI.SetTravelButtonToFlash();
        }

        GetWeeklyEventManager().UpdateEvent(0, 1, WeeklyEventType.BossKills);
        GetGameManager().IncreaseSeasonCurrency(1);

        PlayerEntity[] bosses = GetEntityManager().goodBosses;
        if (InVillainMode())
        {
            bosses = GetEntityManager().evilBosses;
        }
        
        // Compares the hundreds in the next boss distance minus one against the roster size. For
        // example, distance 301 with three bosses gives (301 - 1) / 100 = 3, and 3 < 3 is false,
        // so the conversation is left running.
        if ((GetEntityManager().GetNextBossDistance() - 1) / 100 < bosses.Length)
        {
            GetConversationManager().FinishConversation();
        }

      GetUIManager().coreUI.UpdatePanel();
  }

  public override void OnDamage()
  {
      GetUIManager().coreUI.UpdateBossHealthBar(GetTempHealth(), GetMaxHealth());
  }
	public override void InRange()
	{
        GetConversationManager().FinishConversation();

        Stopped();

        if (bossConversation != null)
        {
            GetConversationManager().StartBossConversation(bossConversation);
            GetUIManager().coreUI.UpdateModeText();
            StartCoroutine(BossStartIEnumerator());
        }
        else
        {
            BossStart();
        }
	}

    /// <summary>
    /// Delays BossStart by eight seconds so the boss conversation started in InRange plays first.
    /// </summary>
    IEnumerator BossStartIEnumerator()
    {
        yield return new WaitForSeconds(8f);
        BossStart();
    }

    public void BossStart()
    {
        indestructable = false;
        GetGameManager().SetBossFightMode();
        GetUIManager().coreUI.UpdatePanel();
        GetUIManager().coreUI.ShowBossPanel();
    }

    public override void SetMaxHealth()
    {
        base.SetMaxHealth();
        double bossMod = 1;
        // Health grows with distance: base health times distance / 100, plus 5, then times 2.5
        // from 1000 on or 1.5 from 500 on. For example, distance 600 with base health 10 gives (5
        // + 6 × 10) × 1.5 = 97.5.
        if (GetEntityManager().GetNextBossDistance() >= 1000)
        {
            bossMod = 2.5f;
        }
        else if (GetEntityManager().GetNextBossDistance() >= 500)
        {
            bossMod = 1.5f;
        }
        maxHealth = (5 + ((GetEntityManager().GetNextBossDistance() / 100) * maxHealth)) * bossMod;
    }
}
