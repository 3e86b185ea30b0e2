/*
 * Stores one kill quest and two permanent boost levels (DPS and gold) for each side, Good and
 * Evil, in save data under keys prefixed "Good" or "Evil". Most reads pick the side from
 * InVillainMode, while setters that take an evil flag write the side they are given.
 * SetRandomQuest writes type 1, a kill count, the enemy ID and a reward kind. ProgressQuest counts
 * kills and calls CompleteQuest, which grants one level of the chosen boost and resets the quest.
 * A quest type of 0 means no quest.
 */
using System;
using UnityEngine;

public class QuestManager : GameClass
{
	public void Reset()
	{
		this.ResetQuest(true);
		this.ResetQuest(false);
		this.SetQuestGoldLevel(0, true);
		this.SetQuestDPSLevel(0, true);
		this.SetQuestGoldLevel(0, false);
		this.SetQuestDPSLevel(0, false);
		// ResetQuest clears only the counter of the side InVillainMode reports, so both counters
		// are zeroed here directly.
		this.GetSaveManager().SaveData("EvilQuestCurrent", 0);
		this.GetSaveManager().SaveData("GoodQuestCurrent", 0);
	}

	public double GetQuestDPSBoost()
	{
		// Each boost level is worth 15%. For example, level 3 gives 0.45.
		return this.GetQuestDPSLevel() * 0.15f;
	}

	public double GetQuestGoldBoost()
	{
		return this.GetQuestGoldLevel() * 0.15f;
	}

	public int GetQuestDPSLevel()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestDPSBoost");
	}

	public int GetQuestGoldLevel()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestGoldBoost");
	}

	public void SetQuestDPSLevel(int amount, bool evil)
	{
		string side = "Good";
		if (evil)
		{
			side = "Evil";
		}
		this.GetSaveManager().SaveData(side + "QuestDPSBoost", amount);
	}

	public void SetQuestGoldLevel(int amount, bool evil)
	{
		string side = "Good";
		if (evil)
		{
			side = "Evil";
		}
		this.GetSaveManager().SaveData(side + "QuestGoldBoost", amount);
	}

	public void CompleteQuest()
	{
		if (this.IsQuestComplete())
		{
			// A reward of 0 grants DPS and any other value grants gold. SetRandomQuest only stores
			// 0 or 1.
			if (this.GetQuestReward() == 0)
			{
				this.SetQuestDPSLevel(this.GetQuestDPSLevel() + 1, this.InVillainMode());
				this.GetMessageManager().RequestNewMessage("Quest Complete +15% DPS");
			}
			else
			{
				this.SetQuestGoldLevel(this.GetQuestGoldLevel() + 1, this.InVillainMode());
				this.GetMessageManager().RequestNewMessage("Quest Complete +15% Gold");
			}
			this.ResetQuest(this.InVillainMode());
			this.GetUIManager().coreUI.UpdatePanel();
		}
	}

	public void ResetQuest(bool evil)
	{
		string side = "Good";
		if (evil)
		{
			side = "Evil";
		}
		this.GetSaveManager().SaveData(side + "QuestType", 0);
		this.GetSaveManager().SaveData(side + "QuestTarget", 0);
		this.GetSaveManager().SaveData(side + "QuestKillTarget", 0);
		this.SetQuestCurrent(0);
	}

	public void SetRandomQuest(bool evil)
	{
		string side = "Good";
		if (evil)
		{
			side = "Evil";
		}
		this.GetSaveManager().SaveData(side + "QuestType", 1);
		// Random.Range(4, 6) on ints returns 4 or 5. The target is 20 or 25 kills under distance
		// 200, 12 or 15 under 400, and 8 or 10 beyond that.
		if (this.GetGameManager().GetDistance() < 200.0)
		{
			this.GetSaveManager().SaveData(side + "QuestTarget", UnityEngine.Random.Range(4, 6) * 5);
		}
		else if (this.GetGameManager().GetDistance() < 400.0)
		{
			this.GetSaveManager().SaveData(side + "QuestTarget", UnityEngine.Random.Range(4, 6) * 3);
		}
		else
		{
			this.GetSaveManager().SaveData(side + "QuestTarget", UnityEngine.Random.Range(4, 6) * 2);
		}
		// The enemy type to kill is the one the enemy base reports for the current distance,
		// stored as its integer ID.
		this.GetSaveManager().SaveData(side + "QuestKillTarget", (int)this.GetEntityManager().enemyBase.GetEnemySkinBasedOnDistance(0).enemyID);
		this.GetSaveManager().SaveData(side + "QuestReward", UnityEngine.Random.Range(0, 2));
		this.SetQuestCurrent(0);
	}

	public int GetQuestReward()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestReward");
	}

	public bool IsQuestComplete()
	{
		// With no quest set, both values are 0, so this returns true.
		return this.GetQuestCurrent() >= this.GetQuestTarget();
	}

	public int GetQuestCurrent()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestCurrent");
	}

	public void SetQuestCurrent(int amount)
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		this.GetSaveManager().SaveData(side + "QuestCurrent", amount);
	}

	public int GetQuestType()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestType");
	}

	public bool IsQuestActive()
	{
		return this.GetQuestType() != 0;
	}

	public void ProgressQuest()
	{
		// The kill is counted and the UI refreshed before the completion check, so the kill that
		// reaches the target completes the quest in the same call.
		this.SetQuestCurrent(this.GetQuestCurrent() + 1);
		this.GetUIManager().coreUI.UpdateQuestTarget();
		this.CompleteQuest();
	}

	public int GetQuestKillTarget()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestKillTarget");
	}

	public int GetQuestTarget()
	{
		string side = "Good";
		if (this.InVillainMode())
		{
			side = "Evil";
		}
		return this.GetSaveManager().GetSaveData(side + "QuestTarget");
	}

	public EnemySkin GetQuestSkin()
	{
		// The saved integer is cast back to EnemyID to look up the skin.
		return this.GetEntityManager().enemyBase.GetEnemySkinBasedOnID((EnemyID)this.GetQuestKillTarget());
	}

	public Skeleton GetQuestSkeleton()
	{
		return this.GetQuestSkin().GetSkeleton();
	}
}
