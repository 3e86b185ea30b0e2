/*
 * Models one upgradable research item whose level, unlock flag, research countdown and cooldown
 * live in save data under keys built from researchID plus a suffix. Unlock and Upgrade first
 * charge the cost through ResearchCostChecks. Instant items then apply at once, while others store
 * a countdown through StartResearch. An outside caller drives that countdown with
 * ReduceResearchTimer, which calls ResearchCompleted at zero to either unlock the item or raise
 * its level. Research items listed in linkedResearch cannot start while any of them has a
 * countdown running. GetDesc and GetNext build UI text per researchID from effectValue, which is
 * indexed by level.
 */
using UnityEngine;

public class Research : GameClass
{
	public bool IsResearching()
	{
		return this.GetCurrentResearchTime() > 0;
	}

	public bool DoesResearchInstantly()
	{
		return this.researchInstantly;
	}

	public bool IsOtherResearching()
	{
		// An empty linkedResearch array means nothing blocks this item.
		for (int i = 0; i < this.linkedResearch.Length; i++)
		{
			if (this.linkedResearch[i].IsResearching())
			{
				return true;
			}
		}
		return false;
	}

	public void ReduceResearchTimer(int amount)
	{
		// Instant items and items with no countdown running are ignored.
		if (!this.DoesResearchInstantly() && this.GetCurrentResearchTime() > 0)
		{
			this.SetCurrentResearchTime(this.GetCurrentResearchTime() - amount);
			// For example, a countdown of 2 reduced by 3 stores -1 and completes. Later calls see
			// a value of 0 or less and do nothing, so completion fires once.
			if (this.GetCurrentResearchTime() <= 0)
			{
				this.ResearchCompleted();
			}
		}
	}

	public int GetCurrentResearchTime()
	{
		return this.GetSaveManager().GetSaveData(this.researchID + "CountDown");
	}

	public void SetCurrentResearchTime(int amount)
	{
		this.GetSaveManager().SaveData(this.researchID + "CountDown", amount);
	}

	public int GetResearchTotalTime()
	{
		if (this.DoesResearchInstantly())
		{
			return 0;
		}
		// The halving bonus multiplies by 0.5 before truncating to int, so 45 s becomes 22 s.
		float timeFactor = 1f;
		if (this.GetLevelManager().GetBonus(BonusID.BonusResearchHalve) > 0.0)
		{
			timeFactor = 0.5f;
		}
		if (!this.IsUnlocked())
		{
			// A locked item researches its unlock. Otherwise the time for the current level is
			// read from researchTime.
			return (int)(this.unlockResearchTime * timeFactor);
		}
		return (int)(this.researchTime[this.GetLevel()] * timeFactor);
	}

	public int GetMaxLevel()
	{
		return this.effectValue.Length;
	}

	public double GetBonusAmount(bool evil)
	{
		if (evil)
		{
			// A bonus counts only when bonusType covers the requested army. GetEffectValue(false)
			// also yields 0 while the item is locked.
			if (this.bonusType != BonusType.BothArmies && this.bonusType != BonusType.EvilArmy)
			{
				return 0.0;
			}
		}
		else if (this.bonusType != BonusType.BothArmies && this.bonusType != BonusType.GoodArmy)
		{
			return 0.0;
		}
		return this.GetEffectValue(false);
	}

	public void Reset()
	{
		this.SetLevel(0);
		// Only the level and the unlock flag are written here.
		this.GetSaveManager().SaveData(this.researchID + "Unlocked", 0);
	}

	public Sprite GetIcon()
	{
		return this.researchIcon;
	}

	public string GetName()
	{
		return this.researchName;
	}

	public virtual string GetDesc()
	{
		if (this.researchID == ResearchID.GoodSpellFireBall)
		{
			// Descriptions pass display = true, so a locked item still shows the value at its
			// current level. IDs not listed below get an empty string.
			return "Fire a huge ball of fire to damage a single enemy for " + this.GetEffectValue(true).ToString("N0") + "% of total DPS.";
		}
		if (this.researchID == ResearchID.GoodSpellFrost)
		{
			return "Turn the world to ice and Freeze all enemies for " + this.GetGameManager().ConvertIntToTime((int)this.GetEffectValue(true), this.fontSize, true) + ". Frozen enemies take x2 damage.";
		}
		if (this.researchID == ResearchID.GoodSpellThunder)
		{
			return "Summon a storm and cast " + this.GetEffectValue(true).ToString("N0") + " thunder bolts. Thunder bolts do 200% of total DPS.";
		}
		if (this.researchID == ResearchID.GoodArmyArchers)
		{
			return "He fires arrows every " + this.GetEffectValue(true).ToString() + " seconds. An arrow does 25% of total DPS.";
		}
		if (this.researchID == ResearchID.GoodArmyPotioneers)
		{
			return "She throws potions every " + this.GetEffectValue(true).ToString() + " seconds. A potion does 150% of total DPS.";
		}
		if (this.researchID == ResearchID.GoodArmyCatapulteers)
		{
			return "He fires rocks every " + this.GetEffectValue(true).ToString() + " seconds. A rock does 1,000% of total DPS.";
		}
		if (this.researchID == ResearchID.GoodArmyFireArrows)
		{
			return "Set the archers' arrows alight. Fire arrows do +" + this.GetEffectValue(true).ToString() + "% damage.";
		}
		if (this.researchID == ResearchID.GoodLabResearch)
		{
			return "Hire another researcher. All research and hire times are halved.";
		}
		if (this.researchID == ResearchID.GoodLabSpellCooldown)
		{
			return "Mess with time and space to reduce spell cooldowns by -" + this.GetEffectValue(true).ToString() + "%.";
		}
		if (this.researchID == ResearchID.GoodLabBossTime)
		{
			return "Develop slowness technology. Boss battles last " + this.GetGameManager().ConvertIntToTime((int)this.GetEffectValue(true), this.fontSize, true) + " longer.";
		}
		if (this.researchID == ResearchID.GoodLabTripleDamage)
		{
			return "Keep up 16 taps in 2 seconds in double damage mode to deal triple damage.";
		}
		if (this.researchID == ResearchID.GoodHomeGreatHall)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% gold from bosses. Kill the brutes!";
		}
		if (this.researchID == ResearchID.GoodHomeKitchens)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% damage from your barracks units.";
		}
		if (this.researchID == ResearchID.GoodHomeTreasury)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% gold from all sources. Yipee!";
		}
		if (this.researchID == ResearchID.GoodHomeThroneRoom)
		{
			return "A battle's win bonus becomes " + this.GetEffectValue(true).ToString() + "% hearts.";
		}
		if (this.researchID == ResearchID.GoodHomeCourtyard)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% to total DPS.";
		}
		if (this.researchID == ResearchID.GoodHomePortal)
		{
			return "Restart the game at " + this.GetEffectValue(true).ToString() + " steps.";
		}
		if (this.researchID == ResearchID.EvilSpellAutoTap)
		{
			// The doubles are concatenated with default formatting. Frenzy length is 10 s plus the
			// BonusFrenzyLength bonus.
			return "Max taps into his inner rage and auto attacks " + this.GetEffectValue(true) + " times per second for " + (10.0 + this.GetLevelManager().GetBonus(BonusID.BonusFrenzyLength)) + "<size=25>s</size>.";
		}
		if (this.researchID == ResearchID.EvilSpellSoulBlast)
		{
			return "Fire a soul for each member of your army. Each soul does " + this.GetEffectValue(true).ToString() + "% of total DPS.";
		}
		if (this.researchID == ResearchID.EvilSpellGiant)
		{
			return "Turn Max into a giant. Add total DPS to tap DMG. Lasts " + this.GetGameManager().ConvertIntToTime((int)this.GetEffectValue(true), this.fontSize, true) + ".";
		}
		if (this.researchID == ResearchID.EvilCursesPoison)
		{
			return this.GetEffectValue(true).ToString() + "% chance to poison on tap. Poison does 200% of total DPS as DMG per sec.";
		}
		if (this.researchID == ResearchID.EvilCursesSheep)
		{
			return this.GetEffectValue(true).ToString() + "% chance to 'sheepify' on tap, reducing a normal enemy's health by 25%.";
		}
		if (this.researchID == ResearchID.EvilCursesFreeze)
		{
			return this.GetEffectValue(true).ToString() + "% chance to freeze on tap. Frozen enemies take double damage.";
		}
		if (this.researchID == ResearchID.EvilHomeDungeons)
		{
			return "+" + this.GetEffectValue(true).ToString("N0") + "% chance of performing a critical strike.";
		}
		if (this.researchID == ResearchID.EvilHomeCrypts)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% gold from all sources. Cha-ching!";
		}
		if (this.researchID == ResearchID.EvilHomeAltar)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% chance of performing any curse.";
		}
		if (this.researchID == ResearchID.EvilHomeSecretChamber)
		{
			return "A battle's win bonus becomes " + this.GetEffectValue(true).ToString() + "% skulls.";
		}
		if (this.researchID == ResearchID.EvilHomeSpikeTrap)
		{
			return "+" + this.GetEffectValue(true).ToString() + "% more damage from tapping. Tap. Tap.";
		}
		if (this.researchID == ResearchID.EvilHomeBattleArena)
		{
			return "Heroes start at level " + this.GetEffectValue(true).ToString() + ".";
		}
		if (this.researchID == ResearchID.EvilPitsMineGold)
		{
			return "Prisoners mine... when encouraged. They increase gold from gold mines by +" + this.GetEffectValue(true).ToString() + "%.";
		}
		if (this.researchID == ResearchID.EvilPitsEnemyGold)
		{
			return "Gain " + this.GetEffectValue(true).ToString() + "% more gold from killing enemies.";
		}
		if (this.researchID == ResearchID.EvilPitsMineSpeed)
		{
			return "Turns out humans mine better chained up. Reduce both mine times by -50%.";
		}
		return string.Empty;
	}

	public virtual string GetNext()
	{
		// The label checks run in order: maxed, then locked, then a level-0 always-unlocked item
		// (Hire, or Capture for the mine-gold research), then the next value. IDs not listed
		// return just "Next: ".
		if (this.IsMaxLevel())
		{
			return "Maxed";
		}
		if (!this.alwaysUnlocked)
		{
			if (!this.IsUnlocked())
			{
				return "Unlock";
			}
		}
		else if (this.GetLevel() == 0)
		{
			if (this.researchID == ResearchID.EvilPitsMineGold)
			{
				return "Capture";
			}
			return "Hire";
		}
		string text = "Next: ";
		if (this.researchID == ResearchID.GoodSpellFireBall)
		{
			text = text + this.GetNextEffectValue().ToString("N0") + "%";
		}
		else if (this.researchID == ResearchID.GoodSpellFrost)
		{
			// Time-based values are passed as whole seconds to ConvertIntToTime with fontSize for
			// formatting.
			text += this.GetGameManager().ConvertIntToTime((int)this.GetNextEffectValue(), this.fontSize, true);
		}
		else if (this.researchID == ResearchID.GoodSpellThunder)
		{
			text = text + this.GetNextEffectValue().ToString() + " bolts";
		}
		else if (this.researchID == ResearchID.GoodArmyArchers)
		{
			text += this.GetGameManager().ConvertIntToTime((int)this.GetNextEffectValue(), this.fontSize, true);
		}
		else if (this.researchID == ResearchID.GoodArmyPotioneers)
		{
			text += this.GetGameManager().ConvertIntToTime((int)this.GetNextEffectValue(), this.fontSize, true);
		}
		else if (this.researchID == ResearchID.GoodArmyCatapulteers)
		{
			text += this.GetGameManager().ConvertIntToTime((int)this.GetNextEffectValue(), this.fontSize, true);
		}
		else if (this.researchID == ResearchID.EvilSpellAutoTap)
		{
			text = text + ((int)this.GetNextEffectValue()).ToString() + " a sec";
		}
		else if (this.researchID == ResearchID.EvilSpellSoulBlast)
		{
			text = text + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilSpellGiant)
		{
			text += this.GetGameManager().ConvertIntToTime((int)this.GetNextEffectValue(), this.fontSize, true);
		}
		else if (this.researchID == ResearchID.EvilCursesPoison)
		{
			text = text + this.GetNextEffectValue().ToString("N1") + "%";
		}
		else if (this.researchID == ResearchID.EvilCursesSheep)
		{
			text = text + this.GetNextEffectValue().ToString("N1") + "%";
		}
		else if (this.researchID == ResearchID.EvilCursesFreeze)
		{
			text = text + this.GetNextEffectValue().ToString("N1") + "%";
		}
		else if (this.researchID == ResearchID.EvilPitsMineGold)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilPitsEnemyGold)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilHomeDungeons)
		{
			text = text + "+" + this.GetNextEffectValue().ToString("N0") + "%";
		}
		else if (this.researchID == ResearchID.EvilHomeCrypts)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilHomeAltar)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilHomeSecretChamber)
		{
			text = text + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilHomeSpikeTrap)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.EvilHomeBattleArena)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodHomeGreatHall)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodHomeKitchens)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodHomeTreasury)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodHomeThroneRoom)
		{
			text = text + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodHomeCourtyard)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodHomePortal)
		{
			text = text + "+" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodLabSpellCooldown)
		{
			text = text + "-" + ((int)this.GetNextEffectValue()).ToString() + "%";
		}
		else if (this.researchID == ResearchID.GoodLabBossTime)
		{
			text += this.GetGameManager().ConvertIntToTime((int)this.GetNextEffectValue(), this.fontSize, true);
		}
		return text;
	}

	public double GetEffectValue(bool display)
	{
		if (!display && !this.IsUnlocked())
		{
			// With display false, a locked item contributes nothing. With display true, the lock
			// is ignored and effectValue at the saved level is returned.
			return 0.0;
		}
		return this.effectValue[this.GetLevel()];
	}

	public double GetNextEffectValue()
	{
		if (!this.IsUnlocked())
		{
			return 0.0;
		}
		if (!this.IsMaxLevel() && this.GetLevel() < this.effectValue.Length + 1)
		{
			// The next value is the entry one level above the current one.
			return this.effectValue[this.GetLevel() + 1];
		}
		return 0.0;
	}

	public bool IsUnlocked()
	{
		// The saved flag must be exactly 1. alwaysUnlocked overrides it.
		return this.alwaysUnlocked || this.GetSaveManager().GetSaveData(this.researchID + "Unlocked") == 1;
	}

	public void Unlock()
	{
		if (!this.ResearchCostChecks())
		{
			return;
		}
		if (this.DoesResearchInstantly())
		{
			// Instant items are unlocked right away. Otherwise the countdown runs and
			// ResearchCompleted sets the flag later.
			this.GetSaveManager().SaveData(this.researchID + "Unlocked", 1);
			this.GetResearchManager().UpgradeResearchOrSpell();
		}
		else if (!this.IsOtherResearching())
		{
			this.StartResearch();
		}
		// Bonuses are recalculated even when the cost check passed but no research started.
		this.GetLevelManager().CalculateBonuses();
	}

	public void CheckResearchForAchievement()
	{
		// The achievement is checked against the current level.
		this.GetAchievementManager().CompleteAchievement(this.achievementID, this.GetLevel());
	}

	public bool ResearchCostChecks()
	{
		// Reads as: not instant AND another linked research is active. The & operator evaluates
		// both sides.
		if (!this.DoesResearchInstantly() & this.IsOtherResearching())
		{
			// This check runs before any currency is charged, so a blocked item costs nothing.
			this.GetUIManager().ShowNotification(NotificationType.ResearchActive, this.GetLocation());
			return false;
		}
		// Currency is chosen in order: gems, then boss points, then gold. Each is charged by
		// adding the negated cost.
		if (this.costsGems)
		{
			// The gem comparison truncates the cost to int, so a cost of 10.9 needs 10 gems.
			if (this.GetGameManager().GetGems() >= (int)this.GetCost())
			{
				this.GetGameManager().AddGems((int)this.GetCost() * -1);
			}
			else
			{
				this.GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
				return false;
			}
		}
		else if (this.costBossPoints)
		{
			if (this.GetGameManager().GetEarnedBossPoints() >= this.GetCost())
			{
				this.GetGameManager().AddEarnedBossPoints((int)this.GetCost() * -1);
			}
			else
			{
				this.GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.BossPoints);
				return false;
			}
		}
		else if (this.GetGameManager().GetGold() >= this.GetCost())
		{
			this.GetGameManager().AddGold(this.GetCost() * -1.0);
		}
		else
		{
			this.GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gold);
			return false;
		}
		return true;
	}

	public void Upgrade()
	{
		// The max-level guard comes before charging, so a maxed item is never paid for.
		if (this.IsMaxLevel())
		{
			return;
		}
		if (!this.ResearchCostChecks())
		{
			return;
		}
		if (this.DoesResearchInstantly())
		{
			this.SetLevel(this.GetLevel() + 1);
			this.GetResearchManager().UpgradeResearchOrSpell();
			this.CheckResearchForAchievement();
		}
		else if (!this.IsOtherResearching())
		{
			this.StartResearch();
		}
		this.GetLevelManager().CalculateBonuses();
	}

	public void ResearchCompleted()
	{
		// A locked item's first completion only unlocks it and leaves the level unchanged. Later
		// completions add one level and check achievements.
		if (!this.IsUnlocked())
		{
			this.GetSaveManager().SaveData(this.researchID + "Unlocked", 1);
			this.GetResearchManager().UpgradeResearchOrSpell();
		}
		else
		{
			this.SetLevel(this.GetLevel() + 1);
			this.GetResearchManager().UpgradeResearchOrSpell();
			this.CheckResearchForAchievement();
		}
		this.GetMessageManager().RequestNewMessage(this.researchName + " Complete");
		this.GetLevelManager().CalculateBonuses();
		// The research panel is refreshed so the new level or unlock shows at once.
		this.GetUIManager().coreUI.researchUI.UpdatePanel();
	}

	public void StartResearch()
	{
		// The countdown starts at the full time for the current state: the unlock time if locked,
		// or researchTime at the current level otherwise.
		this.SetCurrentResearchTime(this.GetResearchTotalTime());
	}

	public int GetLevel()
	{
		return this.GetSaveManager().GetSaveData(this.researchID + "Level");
	}

	public void SetLevel(int amount)
	{
		this.GetSaveManager().SaveData(this.researchID + "Level", amount);
	}

	public bool IsMaxLevel()
	{
		// A locked item is never maxed. With 5 cost entries, level 4 counts as max.
		return this.IsUnlocked() && this.GetLevel() >= this.cost.Length - 1;
	}

	public double GetCost()
	{
		if (!this.alwaysUnlocked && !this.IsUnlocked())
		{
			// For example, a locked item costs unlockCost, level 2 costs cost[2], and a maxed item
			// costs 0.
			return this.unlockCost;
		}
		if (!this.IsMaxLevel())
		{
			return this.cost[this.GetLevel()];
		}
		return 0.0;
	}

	public void ReduceCooldown(int amount)
	{
		if (this.GetCoolDown() > 0)
		{
			this.SetCoolDown(this.GetCoolDown() - amount);
			// The result is clamped at zero, so 5 - 8 stores 0 rather than -3.
			if (this.GetCoolDown() < 0)
			{
				this.SetCoolDown(0);
			}
		}
	}

	public void SetCoolDown(int amount)
	{
		this.GetSaveManager().SaveData(this.researchID + "CoolDown", amount);
	}

	public int GetCoolDown()
	{
		return this.GetSaveManager().GetSaveData(this.researchID + "CoolDown");
	}

	public Skeleton skeleton;

	public ResearchID researchID;

	public string researchName;

	public Sprite researchIcon;

	public bool alwaysUnlocked;

	public int coolDown;

	public BonusID bonusID;

	public BonusType bonusType;

	public bool costsGems;

	public bool costBossPoints;

	/// <summary>
	/// This array is indexed by level. GetMaxLevel returns its length.
	/// </summary>
	public double[] effectValue;

	public double unlockCost;

	/// <summary>
	/// This array is indexed by level. IsMaxLevel and GetCost read its length and entries.
	/// </summary>
	public double[] cost;

	public bool researchInstantly;

	public int[] researchTime;

	public int unlockResearchTime;

	public AchievementID achievementID;

	/// <summary>
	/// These research items block this one from starting while any of them has a countdown above
	/// zero.
	/// </summary>
	public Research[] linkedResearch;

	/// <summary>
	/// This size is passed to ConvertIntToTime when formatting time values.
	/// </summary>
	private int fontSize = 25;
}
