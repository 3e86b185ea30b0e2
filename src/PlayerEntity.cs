/*
 * Runs one hero: its stored progress, its auto-attack loop, its battle movement and its damage and
 * cost formulas. Level, rank, unlock, purchase and skin choice are kept in save data under keys
 * built from entityID plus a suffix, so every getter reads the saved value rather than a field.
 * OnEnable starts a coroutine chain that attacks every attackSpeed seconds, and OnDisable stops
 * it. Outside battle, AttackEnemy feeds GetDamage's result through crit, boss, race and role
 * multipliers into the first active enemy. InitializeForBattle switches the entity to battler
 * mode, in which Update charges it toward a computed position and later fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerEntity : GameEntity
{
    public EntityID entityID;
    private int entityNumber;
    public float attackSpeed = 1f;
    public double baseDamage;
    public double baseUnlockCost;
    public string playerClass;
    public string desc;
    public string unlockMessage1;
    public string unlockMessage2;
    public int gemCost;

    public ParticleSystem weaponEmitter;

    private Vector3 growSize = new Vector3(1f, 1f, 1f);
    private float growTime;

    public bool main = false;
    public Conversation unlockConversation;
    public Conversation bossConversation;

    public bool purchased = true;

    public bool battler;

    private bool battleDie;
    private Vector3 battlePosition = new Vector3(0, 0, 0);
    private bool battleFade;

    private bool tiny;

    public AchievementID levelAchievement;

    [Header ("Ranks")]
    public BonusID[] ranks;
    public double[] ranksBonusAmount;
    public double[] ranksGoldCost;
    public int[] ranksLevel;
    public string[] ranksDescription;

    [Header("Skins")]
    public AltSkin[] altSkins;

    public AltSkin GetAltSkinByNumber(int number)
    {
        // Out-of-range numbers, negative ones included, give null instead of throwing.
        if (number >= 0 && altSkins.Length > number)
        {
            return altSkins[number];
        }
        return null;
    }

    public AltSkin GetActiveAltSkin()
    {
        // Index 0 is a real entry in altSkins, so a hero with any skins always has an active
        // AltSkin, even on its default look.
        if (altSkins.Length > GetCurrentSkinNumber())
        {
            return altSkins[GetCurrentSkinNumber()];
        }
        return null;
    }

    public bool DoesHeroHaveAlternativeSkin()
    {
        if (altSkins.Length>0)
        {
            return true;
        }

        return false;
    }

    public void UnlockAltSkin(int number)
    {
        // The unlock flag is saved before the skin is selected, so a later IsAltSkinUnlocked check
        // for this number passes.
        GetSaveManager().SaveData(entityID+"AltSkin"+number+"Unlocked", 1);
        SetCurrentSkinNumber(number);
    }

    public bool IsAltSkinUnlocked(int number)
    {
        // Skin 0 is the default look and counts as unlocked without a saved flag.
        if (number == 0)
        {
            return true;
        }
        if (GetSaveManager().GetSaveData(entityID + "AltSkin" + number + "Unlocked") == 1)
        {
            return true;
        }
        return false;
    }

    public int GetCurrentSkinNumber()
    {
        return GetSaveManager().GetSaveData(entityID + "AltSkin");
    }

    public void SetCurrentSkinNumber(int number)
    {
        GetSaveManager().SaveData(entityID + "AltSkin", number);
    }

    public void SwapSkin(int number)
    {
        // A locked number is ignored, leaving the current skin unchanged.
        if (IsAltSkinUnlocked(number))
        {
            SetCurrentSkinNumber(number);
        }
    }

    //Ranks

    public double GetRankGoldCost(int amount)
    {
        return ranksGoldCost[amount];
    }

    public int GetRankLevelRequirement(int amount)
    {
        return ranksLevel[amount];
    }

    public double GetRankBonusAmount(int i)
    {
        // Returns a copy of the table value for rank i; no other bonus is added here.
        double newAmount = 0;

        newAmount += ranksBonusAmount[i];
        return newAmount;
    }

    public bool CanRankUp()
    {
        // The next rank must exist in ranks, the displayed level (stored level + 1) must reach its
        // requirement, and gold must cover its cost. Example: stored level 49 and ranksLevel[next]
        // 50 gives 50 >= 50, which passes.
        if (GetRankNumber()+1<ranks.Length&&GetLevel()+1 >= GetRankLevelRequirement(GetRankNumber()+1) && GetGameManager().GetGold()>= GetRankGoldCost(GetRankNumber() + 1))
        {
            return true;
        }
        return false;
    }

    public string GetAllRankDescription()
    {
        // This local hides the desc field, so the hero description is not changed.
        string desc = string.Empty;

        int rankNumber = GetRankNumber();

        for (int i = 1; i < ranksDescription.Length; i++)
        {
            if (i <= rankNumber)
            {
                desc += "<color=#3BFF85FF>" + ranksDescription[i] + "</color>";
            }
            else
            {
                desc += ranksDescription[i];
            }
            // Adds a newline between entries but not after the last one.
            if (i+1!= ranksDescription.Length)
            {
                desc += "\n";
            }
        }

        return desc;
    }

    public string GetRankDescription(int amount)
    {
        // amount is an offset from the current rank; 1 reads the next rank's text.
        return ranksDescription[GetRankNumber()+amount];
    }

    public void SetRankNumber(int amount)
    {
        GetSaveManager().SaveData(entityID + "Rank", amount);
        // Bonuses are recalculated straight away so rank bonuses take effect without waiting for
        // another trigger.
        GetLevelManager().CalculateBonuses();
    }

    public int GetRankNumber()
    {
        return GetSaveManager().GetSaveData(entityID + "Rank");
    }

    public override string GetEntityName()
    {

        if (GetActiveAltSkin()==null)
        {
            return entityName;
        }
        return GetActiveAltSkin().altSkinName;
    }

    public string GetPlayerDesc()
    {
        if (GetActiveAltSkin() == null)
        {
            return desc;
        }
        return GetActiveAltSkin().altSkinDesc;
    }

    public string GetPlayerCLass()
    {
        return playerClass;
    }

    public void Reset()
    {
        SetLevel(0);

        // Only heroes with purchased set to true lose their unlock; premium heroes stay unlocked
        // across a reset.
        if (purchased)
        {
            GetSaveManager().SaveData(entityID + "Unlocked", 0);
        }
    }

    public void TurnOnWeaponEmitters()
    {
        if (weaponEmitter!=null)
        {
            weaponEmitter.Play();
        }
    }

    public void TurnOffWeaponEmitters()
    {
        if (weaponEmitter!=null)
        {
            weaponEmitter.Stop();
        }
    }

    public IEnumerator StartAttackIEnumerator()
    {
        // A random 0–1 s delay keeps heroes from attacking in lockstep.
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        StartCoroutine(AttackIEnumerator());
    }

    public IEnumerator AttackIEnumerator()
    {
        yield return new WaitForSeconds(attackSpeed);
        // In battle every hero swings for show until the battle ends. Outside battle only
        // non-main, non-battler heroes auto-attack; the main hero is skipped here.
        if (GetLevelManager().Battling())
        {
            if (!GetLevelManager().IsBattleOver())
            {
                BattleAttack();
            }
        }
        else if (!IsMain()&&!battler)
        {
            AttackEnemy();
        }
        // Each pass starts a fresh copy of itself, so the loop runs until StopAllCoroutines ends
        // it in OnEnable or OnDisable.
        StartCoroutine(AttackIEnumerator());
    }

    public void PurchasePlayer()
    {
        // Only premium heroes (purchased false) record a purchase flag.
        if (purchased==false)
        {
            GetSaveManager().SaveData(entityID + "Purchased", 1);
        }
    }

    public bool IsPlayerPurchased()
    {
        // A hero with purchased true counts as owned without a saved flag.
        if (purchased==false && (GetSaveManager().GetSaveData(entityID + "Purchased")==0))
        {
            return false;
        }

        return true;
    }

    public double GetDPS()
    {
        // Damage per hit divided by seconds between hits; 100 damage at attackSpeed 0.5 gives 200.
        return GetDamage() / attackSpeed;
    }

    public int GetEntityNumber()
    {
        return entityNumber;
    }

    public bool IsMain()
    {
        return main;
    }

    public void AttackEnemy()
    {
        if (!IsMainLocation())
        {
            return;
        }

        // An indestructible boss or game-event enemy blocks the attack completely, with no sound,
        // animation or damage.
        if (GetEntityManager().GetFirstActiveEnemy() != null && GetEntityManager().GetFirstActiveEnemy().indestructable)
        {
            if (GetEntityManager().GetFirstActiveEnemy().IsBoss())
            {
                return;
            }
            if (GetEntityManager().GetFirstActiveEnemy().IsGameEvent())
            {
                return;
            }
        }

        if (IsMain())
        {
            GetSoundManager().PlayTapSound();
            GetLevelManager().RegisterATap();
            // Counts taps until the tutorial counter reaches 5, then stops writing to it.
            if (GetSaveManager().GetSaveData("Tutorial") < 5)
            {
                GetSaveManager().SaveData("Tutorial", GetSaveManager().GetSaveData("Tutorial") + 1);
            }

            if (InVillainMode() && GetEntityManager().GetFirstActiveEnemy() != null)
            {
                Research runeEvil = GetResearchManager().FindResearchByID(ResearchID.EvilCursesSheep);
                // Random.Range(0, 100) gives an integer from 0 to 99, so the roll is a percent
                // chance. Example: effect 5 with curse bonus 20 and sheep bonus 10 gives 5 × 1.3 =
                // 6.5, so rolls 0–6 pass, which is 7%. Bosses never turn into sheep.
                if (!(GetEntityManager().GetFirstActiveEnemy().IsBoss()) && runeEvil.IsUnlocked() && Random.Range(0, 100) < runeEvil.GetEffectValue(false) * (1d + GetLevelManager().GetBonus(BonusID.BonusChanceOfCurses) / 100d + GetLevelManager().GetBonus(BonusID.BonusChanceOfSheep) / 100d))
                {
                    GetEntityManager().GetFirstActiveEnemy().BecomeSheep();
                }

                Research runePoisonEvil = GetResearchManager().FindResearchByID(ResearchID.EvilCursesPoison);
                if (runePoisonEvil.IsUnlocked() && Random.Range(0, 100) < runePoisonEvil.GetEffectValue(false) * (1d + GetLevelManager().GetBonus(BonusID.BonusChanceOfCurses) / 100d))
                {
                    // The poison amount is twice the total DPS, scaled up by the poison damage
                    // bonus.
                    GetEntityManager().GetFirstActiveEnemy().PoisonEnemy(6, GetEntityManager().GetTotalDPS(true) *2d* (1 + GetLevelManager().GetBonus(BonusID.BonusPoisonDamage) / 100d));

                }

                Research runeFreezeEvil = GetResearchManager().FindResearchByID(ResearchID.EvilCursesFreeze);
                if (runeFreezeEvil.IsUnlocked() && Random.Range(0, 100) < runeFreezeEvil.GetEffectValue(false) * (1d + GetLevelManager().GetBonus(BonusID.BonusChanceOfCurses) / 100d))
                {
                    GetEntityManager().GetFirstActiveEnemy().SetFrozen(false);
                }
            }
        }
        else
        {
            GetSoundManager().PlayAttackSound(weaponType);
        }


        animator.SetTrigger("TriggerCombatAction");

        double newDamage = GetDamage();

        if (GetSpellManager().IsSpellActive(ResearchID.EvilSpellAutoTap) == true&&IsMain())
        {
            animator.SetTrigger("TriggerQuickAttack");
        }
        else
        {
            animator.SetTrigger("TriggerAttack");
        }


        bool critical=IsCriticalHit();
        if (critical)
        {
            // The floating text shows the critical value before the boss, race and role
            // multipliers below are applied.
            newDamage = newDamage * 10;
            Transform criticalText = Instantiate(GetUIManager().criticalText.transform, transform.position + new Vector3(0, 0.4f, 0), Quaternion.identity);
            criticalText.GetComponent<CriticalText>().Initalize(newDamage);
        }

        EnemyEntity targetedEnemy = GetEntityManager().GetFirstActiveEnemy();

        if (targetedEnemy != null)
        {
            if (targetedEnemy.IsBoss())
            {
                if (IsMain())
                {
                    // The boss tap bonus applies only to the main hero; the general boss bonus
                    // below applies to every hero.
                    newDamage *= (1d + (GetLevelManager().GetBonus(BonusID.BossTapDamage) / 100d));
                }
                newDamage *= (1d + (GetLevelManager().GetBonus(BonusID.BonusBossDamage) / 100d));
            }

            if (targetedEnemy.race == CreatureRace.Orc)
            {
                newDamage *= (1d + GetLevelManager().GetBonus(BonusID.BonusDamageToOrcs) / 100d);
            }

            if (targetedEnemy.role == CreatureRole.Farmer)
            {
                newDamage *= (1d + GetLevelManager().GetBonus(BonusID.BonusDamageToFarmers) / 100d);
            }

            if (IsMain())
            {
                // The tap damage record receives the final value after all target multipliers.
                GetGameManager().UpdateTapDamage(newDamage);
            }

            targetedEnemy.DamageEntity(newDamage, critical);
        }
    }

    private bool IsCriticalHit()
    {
        // The base chance is 1%. With a bonus of 150 the threshold is 2.5, so rolls 0, 1 and 2
        // pass, which is 3%.
        if (Random.Range(0, 100) < 1d*(1d+ GetLevelManager().GetBonus(BonusID.BonusCriticalChance) / 100d))
        {
            return true;
        }
        return false;
    }

    public void InitializeForBattle(int newEntityNumber)
    {
        battler = true;
        animator.SetInteger("WeaponType", (int)weaponType);
        if (IsEvil())
        {
            // Evil battlers face the other way.
            this.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        }
        else
        {
            this.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }

        float xPos = 1.7f;
        if (evil)
        {
            xPos = -1.7f;
        }

        // Slots repeat every three entities and step 0.4 further out per slot. Example: good
        // entity 4 gives 1.7 + 0.4 = 2.1; evil entity 5 gives -1.7 - 0.8 = -2.5.
        float multiplier = newEntityNumber % 3;

        if (evil)
        {
            xPos = xPos - 0.4f * multiplier;
        }
        else
        {
            xPos = xPos + 0.4f * multiplier;
        }

        // The target is relative to where the entity stands now, so this must run after it has
        // been placed.
        battlePosition = transform.position + new Vector3(xPos, 0, 0f);
    }

    private void Update()
    {
        if (battler )
        {
            Fade();
            BattleCharge();
        }
        else
        {
            // The lerp factor is the previous frame's deltaTime, which gives a smooth ease toward
            // growSize. Because growTime is reset to 0 by SetToGrow and SetToShrink, the first
            // frame after either call leaves the scale unchanged.
            transform.localScale = Vector3.Lerp(transform.localScale, growSize, growTime);
            growTime = Time.deltaTime;
        }
    }

    public void SetTiny(bool state)
    {
        tiny = state;
    }

    public void SetToGrow()
    {
        // Tiny heroes work at half scale: normal grows from 1 to 2, tiny grows from 0.5 to 1.
        if (tiny)
        {
            growSize = new Vector3(1f, 1f, 1f);
            growTime = 0f;
        }
        else
        {
            growSize = new Vector3(2f, 2f, 2f);
            growTime = 0f;
        }
    }

    public void SetToShrink()
    {
        if (tiny)
        {
            growSize = new Vector3(0.5f, 0.5f, 0.5f);
            growTime = 0f;
        }
        else
        {
            growSize = new Vector3(1f, 1f, 1f);
            growTime = 0f;
        }
    }

    private void Fade()
    {
        // battleFade is set only by DeathIEnumerator, so fading starts 3–5 s after BattleDie.
        if (battleFade && GetSkeleton() != null)
        {
            GetSkeleton().Fade();
        }
    }

    private void BattleCharge()
    {
        // Movement runs only during the charge phase before fighting begins, and a dead entity
        // stops moving.
        if (GetLevelManager().IsCharging()&& !GetLevelManager().Battling() && !battleDie)
        {
            animator.SetFloat("VelocityX", 3f);
            transform.position = Vector3.Lerp(transform.position, battlePosition, Time.deltaTime * 1f);
        }
    }

    public void StopCharge()
    {
        // A dead entity keeps its death animation rather than being reset to idle.
        if (!battleDie)
        {
            animator.SetFloat("VelocityX", 0);
        }
    }

    public void BattleDie()
    {
        battleDie = true;
        animator.SetInteger("Health", 0);
        animator.SetTrigger("TriggerHurt");
        StartCoroutine(DeathIEnumerator());
    }

    private IEnumerator DeathIEnumerator()
    {
        yield return new WaitForSeconds(3f+Random.Range(0f,2f));
        battleFade = true;
    }

    public void BattleAttack()
    {
        if (!battleDie)
        {
            GetSoundManager().PlayAttackSound(weaponType);
            animator.SetTrigger("TriggerCombatAction");
            animator.SetTrigger("TriggerQuickAttack");
        }
    }

    public void Initialize(int newEntityNumber)
    {
      
        entityNumber = newEntityNumber;
        animator.SetInteger("WeaponType", (int)weaponType);
        // At the main location heroes face 0°, elsewhere 180°; villain mode reverses both.
        if (IsMainLocation())
        {
            this.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }
        else
        {
            this.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        }

        if (InVillainMode())
        {
            if (IsMainLocation())
            {
                this.transform.eulerAngles = new Vector3(0f, 180f, 0f);
            }
            else
            {
                this.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            }
        }

        if (GetCheatManager().GetCheatByID(CheatID.CheatTiny).IsCheatActive())
        {
            // The tiny cheat sets a half-size target that Update lerps toward.
            growSize = new Vector3(0.5f, 0.5f, 0.5f);
        }

        CheckLevelAchievement();
        // Visibility is checked last, after facing, size and achievement are set.
        UpdatePlayer();
    }

    private void OnEnable()
    {
        // The subscription is paired with the removal in OnDisable, so repeated enable and disable
        // cycles do not stack handlers.
        GameManager.gameManager.levelManager.moving += Moving;

        // Stopping first keeps a second attack chain from running alongside one left over.
        StopAllCoroutines();
        StartCoroutine(StartAttackIEnumerator());
    }

    private void OnDisable()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
        StopAllCoroutines();
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void UpdatePlayer()
    {
        Moving();

        // Non-main heroes away from the main location are hidden. Otherwise, including the main
        // hero anywhere, the object is shown only while the hero is unlocked.
        if (!IsMainLocation()&!IsMain())
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        else if (IsUnlocked())
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
        else if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public double GetDPSModifierForPremium()
    {
        // Premium damage scales with the team's non-premium DPS instead of baseDamage. Example:
        // total 1000, stored level 10 and attackSpeed 1 give 1000 × 0.6 / 1 + 10 = 610.
        return GetEntityManager().GetTotalDPSWithoutPurchase(IsEvil()) * ((50f + GetLevel()) / 100f) / attackSpeed + 10d;
    }

    public override void Moving()
    {
        if (GetLevelManager().IsMoving())
        {
            // The animator is checked because this can run from the moving event before the
            // animator is ready.
            if (animator != null && animator.isInitialized)
            {
                animator.SetFloat("VelocityX", 3f);
            }
        }
        else
        {
            if (animator != null && animator.isInitialized)
            {
                animator.SetFloat("VelocityX", 0f);
            }
        }
    }

    public bool IsUnlocked()
    {
        if (GetSaveManager().GetSaveData(entityID + "Unlocked") == 1)
        {
            return true;
        }
        return false;
    }

    public void Unlock(bool withGems)
    {
        if (withGems)
        {
            // A gem shortfall shows a notification; a gold shortfall below returns without one.
            if (GetGameManager().GetGems()>=gemCost)
            {
                 GetGameManager().AddGems(gemCost *-1);   
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
                return;
            }
        }
        else
        {
            if (GetGameManager().GetGold() >= GetUnlockCost())
            {
                GetGameManager().AddGold(GetUnlockCost() * -1);
            }
            else
            {
                return;
            }
        }
        
        UnlockPostChecks();
        if (IsMainLocation())
        {
            // The mascot is placed again only at the main location, after the unlock has been
            // applied.
            GetEntityManager().PositionMascot(InVillainMode());
        }
    }

    public void UnlockPostChecks()
    {
        // The flag is saved before UpdatePlayer so that IsUnlocked returns true and the object is
        // activated.
        GetSaveManager().SaveData(entityID + "Unlocked", 1);

        if (!purchased)
        {
            // Unlocking a premium hero switches the hero UI to page 1.
            GetUIManager().coreUI.heroUI.ChangePageNumber(1);
        }

        UpdatePlayer();
        GetEntityManager().PlayersUpdated();
        
        if (IsMainLocation())
        {
            GetMessageManager().RequestNewMessage(unlockMessage1);
            GetMessageManager().RequestNewMessage(unlockMessage2);

            // Any current conversation is finished before the unlock conversation starts, so the
            // two cannot overlap.
            GetConversationManager().FinishConversation();

            if (unlockConversation != null)
            {
                GetConversationManager().StartUnlockConversation(unlockConversation);
            }
        }

        // Bonuses are recalculated after the entity manager has been told about the new hero, then
        // the buttons are refreshed.
        GetLevelManager().CalculateBonuses();

        GetUIManager().coreUI.SetButtons();
    }

    public void Upgrade()
    {
        if (GetGameManager().GetGold() >= GetUpgradeCost())
        {
            // Gold is paid before the level rises, so the price comes from the old level.
            GetGameManager().AddGold(GetUpgradeCost() * -1);
            SetLevel(GetLevel() + 1);
        }
    }

    public int GetLevel()
    {
       return GetSaveManager().GetSaveData(entityID + "Level");
    }

    public void SetLevel(int amount)
    {
        GetSaveManager().SaveData(entityID + "Level", amount);
        CheckLevelAchievement();
    }

    public void CheckLevelAchievement()
    {
        // Passes the displayed level, which is the stored level + 1.
        GetAchievementManager().CompleteAchievement(levelAchievement, GetLevel()+1);
    }

    public double GetDamage()
    {
        if (!purchased)
        {
            // Premium heroes skip every multiplier below.
            return GetDPSModifierForPremium();
        }

        // Swap and prestige bonuses are fractions added to 1, so 0.4 means +40%.
        double baseAndModifier = baseDamage *GetModifier(GetLevel()+1,1.23f) *(1d+(GetGameManager().GetSwapModifier() + GetGameManager().GetPrestigeDPSBonus()));

        if (IsMain())
        {
            double dps = GetEntityManager().GetTotalDPS(InVillainMode());

            // The main hero gains a share of team DPS that grows with level. Example: DPS 10000 at
            // stored level 5 adds 400 + 20 = 420.
            baseAndModifier += (dps / 25) + ((dps / 2500) * GetLevel());
        }


        if (IsMain())
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusTapDamage) / 100d));

            if (GetSpellManager().IsSpellActive(ResearchID.EvilSpellGiant))
            {
                // The Giant spell adds the full team DPS after the tap bonus, so that bonus does
                // not scale this part.
                baseAndModifier += GetEntityManager().GetTotalDPS(InVillainMode());
            }
        }
        else
        {
            // The quest boost is added as a fraction, not divided by 100 like the bonus.
            baseAndModifier *= (1 + (GetLevelManager().GetBonus(BonusID.BonusDPS) / 100d + GetQuestManager().GetQuestDPSBoost()));

            if (GetAdvertManager().GainVideoDPSBoost())
            {
                baseAndModifier *= 1.5d;
            }
        }

        // Each matching trait multiplies again, so several bonuses compound rather than add.
        if (race == CreatureRace.Goblin)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusGoblinDamage) / 100d));
        }

        if (race == CreatureRace.Orc)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusOrcDamage) / 100d));
        }

        if (race == CreatureRace.Undead)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusUndeadDamage) / 100d));
        }

        if (gender == CreatureGender.Female)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusGirlPower) / 100d));
        }

        if (gender == CreatureGender.Male)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusBoyPower) / 100d));
        }

        if (creatureClass == CreatureClass.Melee)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusMelee) / 100d));
        }

        if (creatureClass == CreatureClass.Ranged)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusRanger) / 100d));
        }

        if (creatureClass == CreatureClass.Magic)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.BonusMagic) / 100d));
        }

        if (GetActiveAltSkin() != null)
        {
            baseAndModifier *= 1f + GetActiveAltSkin().GetAltDamageBonus()/100f;
        }
        // The snow zone boost applies once the distance reaches 600.
        if (GetGameManager().GetDistance() >= 600)
        {
            baseAndModifier *= (1d + (GetLevelManager().GetBonus(BonusID.SnowZoneBoost) / 100d));
        }

        return baseAndModifier;
    }

    public double GetUpgradeCost()
    {
        if (IsMain())
        {
            // Upgrades start at half the unlock cost and grow with level, with factor 1.28 for the
            // main hero and 1.30 for others.
            return (baseUnlockCost/2) * GetModifier(GetLevel() + 1, 1.28f);
        }
        else
        {
            return (baseUnlockCost/2) * GetModifier(GetLevel() + 1, 1.30f);
        }
    }

    public double GetUnlockCost()
    {
        return baseUnlockCost;
    }

    public double GetCost()
    {
        // Locked heroes show their unlock price; unlocked ones show their next upgrade price.
        if (IsUnlocked())
        {
            return GetUpgradeCost();
        }
        else 
        {
            return GetUnlockCost();
        }
    }
}
