/*
 * Runs the six timed spells of the good and evil modes. StartSpell checks the cooldown, sets the
 * spell's flag, charges a new cooldown and starts the effect for the current mode. Each effect
 * clears its flag through StopSpell when it ends, so IsSpellActive is true while an effect runs. A
 * self-restarting coroutine started by Initialize lowers every cooldown by one each second, and
 * AdjustForOfflineTime removes the elapsed seconds in a single step. Update eases the thunder
 * cloud toward cloudDestination, which the storm and Reset change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpellManager : GameClass
{
  /// <summary>
  /// Indexed by button order through GetSpellByOrder, with the current mode choosing which array is
  /// used.
  /// </summary>
  public Research[] goodSpells;
  public Research[] evilSpells;

  public Projectile fireBall;
  public Projectile soul;
  public Projectile thunderBolt;

  public Transform cloud;
  /// <summary>
  /// MoveCloud eases the cloud toward this point every frame; (10, 2.5, 0) is the parked position
  /// used by Reset and at the end of a storm.
  /// </summary>
  public Vector3 cloudDestination;

  /// <summary>
  /// Only ActivateSpell changes these, and each spell's coroutine clears its own flag when it ends.
  /// </summary>
  bool spellAutoTap = false;
  bool spellSoulBlast = false;
  bool spellGiant = false;
  bool spellFireBall = false;
  bool spellFrost = false;
  bool spellThunder = false;

  public void CheckAchievementSpells()
  {
    for (int i = 0; i < goodSpells.Length; i++)
    {
      goodSpells[i].CheckResearchForAchievement();
    }
    for (int i = 0; i < evilSpells.Length; i++)
    {
      evilSpells[i].CheckResearchForAchievement();
    }
  }

  /// <summary>
  /// Unknown IDs are ignored here, and IsSpellActive reports false for them.
  /// </summary>
  public void ActivateSpell(ResearchID spellID, bool state)
  {
    switch (spellID)
    {
      case ResearchID.EvilSpellAutoTap:
        spellAutoTap = state;
        break;
      case ResearchID.EvilSpellSoulBlast:
        spellSoulBlast = state;
        break;
      case ResearchID.EvilSpellGiant:
        spellGiant = state;
        break;
      case ResearchID.GoodSpellFireBall:
        spellFireBall = state;
        break;
      case ResearchID.GoodSpellFrost:
        spellFrost = state;
        break;
      case ResearchID.GoodSpellThunder:
        spellThunder = state;
        break;
      default:
        break;
    }
  }

  public bool IsSpellActive(ResearchID spellID)
  {
    switch (spellID)
    {
      case ResearchID.EvilSpellAutoTap:
        return spellAutoTap;
      case ResearchID.EvilSpellSoulBlast:
        return spellSoulBlast;
      case ResearchID.EvilSpellGiant:
        return spellGiant;
      case ResearchID.GoodSpellFireBall:
        return spellFireBall;
      case ResearchID.GoodSpellFrost:
        return spellFrost;
      case ResearchID.GoodSpellThunder:
        return spellThunder;
      default:
        return false;
    }
  }

  public void Reset()
  {
    for (int i = 0; i < goodSpells.Length; i++)
    {
      goodSpells[i].Reset();
    }
    for (int i = 0; i < evilSpells.Length; i++)
    {
      evilSpells[i].Reset();
    }

    // Parks the cloud, hidden, at the same point a storm sends it back to, so the next storm flies
    // in from there.
    cloudDestination = new Vector3(10, 2.5f, 0);
    cloud.gameObject.SetActive(false);
    cloud.position = cloudDestination;
  }

  /// <summary>
  /// Call this once: each call starts another tick chain, and two chains would lower cooldowns
  /// twice every second.
  /// </summary>
  public void Initialize()
  {
    StartCoroutine(CooldownIEnumerator());
  }

  IEnumerator CooldownIEnumerator()
  {
    yield return new WaitForSeconds(1f);
    for (int i = 0; i < goodSpells.Length; i++)
    {
      goodSpells[i].ReduceCooldown(1);
    }
    for (int i = 0; i < evilSpells.Length; i++)
    {
      evilSpells[i].ReduceCooldown(1);
    }

    GetUIManager().coreUI.RefreshSpellCoolDown();
    // The coroutine restarts itself instead of looping, so the chain continues until coroutines on
    // this object are stopped.
    StartCoroutine(CooldownIEnumerator());
  }

  public void AdjustForOfflineTime(double newTime)
  {
    for (int i = 0; i < goodSpells.Length; i++)
    {
      // The cast truncates; for example, 90.7 offline seconds take 90 off each cooldown.
      goodSpells[i].ReduceCooldown((int)newTime);
    }
    for (int i = 0; i < evilSpells.Length; i++)
    {
      evilSpells[i].ReduceCooldown((int)newTime);
    }
  }

  void Update()
  {
    MoveCloud();
  }
  void MoveCloud()
  {
    // Each frame the cloud covers a fixed share of the remaining distance, about 5% at 60 fps
    // (1/60 × 3), so it slows as it nears the target.
    cloud.position = Vector3.Lerp(cloud.position, cloudDestination, Time.deltaTime * 3);
  }

  void StopSpell(ResearchID researchID)
  {
    ActivateSpell(researchID, false);
  }

  public void StartSpell(Research spellToActivate)
  {
    // A null spell, or one still cooling down, does nothing.
    if (spellToActivate != null && spellToActivate.GetCoolDown() <= 0)
    {
      ActivateSpell(spellToActivate.researchID, true);
      // The new cooldown is the base reduced by the percentage bonus and then truncated; with no
      // bonus, a base of 60 stays 60. It is charged before the unlock and mode checks below.
      spellToActivate.SetCoolDown((int)(spellToActivate.coolDown * (1 - GetLevelManager().GetBonus(BonusID.BonusSpellCooldown) / 100)));
      GetUIManager().coreUI.RefreshSpellCoolDown();
      if (spellToActivate != null && spellToActivate.IsUnlocked())
      {
        if (!InVillainMode())
        {
          //GOOD MODE SPELLS
          if (spellToActivate.researchID == ResearchID.GoodSpellFireBall)
          {
            // Damage is a percentage of total DPS: DPS 200 with an effect value of 50 and no bonus
            // gives 100.
            FireFireBallSpell(GetEntityManager().GetTotalDPS(InVillainMode()) * (spellToActivate.GetEffectValue(false) / 100) * (1 + GetLevelManager().GetBonus(BonusID.BonusFireball) / 100));
          }

          if (spellToActivate.researchID == ResearchID.GoodSpellThunder)
          {
            StartThunderStorm(spellToActivate);
          }

          if (spellToActivate.researchID == ResearchID.GoodSpellFrost)
          {
            StartFrozen(spellToActivate);
          }
        }
        else
        {
          //EVIL MODE SPELLS
          if (spellToActivate.researchID == ResearchID.EvilSpellAutoTap)
          {
            StartAutoTap(spellToActivate);
          }

          if (spellToActivate.researchID == ResearchID.EvilSpellGiant)
          {
            StartGiant(spellToActivate);
          }

          if (spellToActivate.researchID == ResearchID.EvilSpellSoulBlast)
          {
            StartSoulBlast(spellToActivate);
          }
        }
      }
    }
  }

  public void StartFrozen(Research spellToActivate)
  {
    GetBackgroundManager().ShowFrozen();
    GetEntityManager().FreezeEnemies();
    // The effect value is the freeze length in seconds, truncated to an int.
    StartCoroutine(FrozenIEnumerator((int)spellToActivate.GetEffectValue(false)));
  }

  IEnumerator FrozenIEnumerator(int length)
  {
    yield return new WaitForSeconds(length);
    GetBackgroundManager().HideFrozen();
    GetEntityManager().UnFreezeEnemies();
    StopSpell(ResearchID.GoodSpellFrost);
  }

  public void StartSoulBlast(Research spellToActivate)
  {
    StartCoroutine(StartSoulIEnumerator(spellToActivate.GetEffectValue(false)));
  }
  IEnumerator StartSoulIEnumerator(double power)
  {
    // One soul per unlocked hero plus one, so 3 heroes fire 4 souls half a second apart. The
    // damage is fixed when the blast starts.
    int souls = GetEntityManager().GetListOfUnlockedHeroes(InVillainMode()).Count + 1;
    double damage = power / 100 * GetEntityManager().GetTotalDPS(InVillainMode()) * (1 + GetLevelManager().GetBonus(BonusID.BonusSoulSplit) / 100);
    for (int i = 0; i < souls; i++)
    {
      yield return new WaitForSeconds(0.5f);
      FireSoulSpell(damage);
    }
    StopSpell(ResearchID.EvilSpellSoulBlast);
  }

  public void FireSoulSpell(double damage)
  {
    // A shot with no active enemy left to aim at is not fired.
    if (GetEntityManager().GetFirstActiveEnemy() != null)
    {
      // Spawns at x 8 to 10 and y 1 to 2, then aims slightly left of and below the first active
      // enemy.
      Transform newProjectile = Instantiate(soul.transform, new Vector3(8 + Random.Range(0f, 2f), 1 + Random.Range(0f, 1f), 0), Quaternion.identity);
      newProjectile.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(0, -0.2f), -0.1f, 0), damage);
    }
  }

  public void StartGiant(Research spellToActivate)
  {
    GetEntityManager().GetPrimaryPlayer().SetToGrow();
    StartCoroutine(GiantIEnumerator((int)spellToActivate.GetEffectValue(false)));
  }

  IEnumerator GiantIEnumerator(int length)
  {
    yield return new WaitForSeconds(length);
    GetEntityManager().GetPrimaryPlayer().SetToShrink();
    StopSpell(ResearchID.EvilSpellGiant);
  }

  public void StartAutoTap(Research spellToActivate)
  {
    GetEntityManager().GetPrimaryPlayer().TurnOnWeaponEmitters();
    // The effect value is the number of taps per second.
    StartCoroutine(AutoTapIEnumerator((float)spellToActivate.GetEffectValue(false)));
  }

  IEnumerator AutoTapIEnumerator(float length)
  {
    // Runs 10 rounds plus the frenzy bonus, and each round taps until a full second of intervals
    // has passed. At 4 taps per second that is 4 taps per round, 40 in all with no bonus.
    for (int i = 0; i < 10 + GetLevelManager().GetBonus(BonusID.BonusFrenzyLength); i++)
    {
      float tapTotal = 0f;
      while (tapTotal < 1f)
      {
        float tapInterval = 1f / length;
        yield return new WaitForSeconds(tapInterval);
        tapTotal += tapInterval;
        GetEntityManager().MainPlayerTap();
      }
    }

    StopSpell(ResearchID.EvilSpellAutoTap);

    // The flag clears at once, but the emitters stay on for half a second longer.
    yield return new WaitForSeconds(0.5f);
    GetEntityManager().GetPrimaryPlayer().TurnOffWeaponEmitters();
  }

  public void StartThunderStorm(Research spellToActivate)
  {
    cloud.gameObject.SetActive(true);
    cloudDestination = new Vector3(1.4f, 2, 0);
    StartCoroutine(ThunderStomIEnumerator(spellToActivate));
  }

  IEnumerator ThunderStomIEnumerator(Research spellToActivate)
  {
    // The effect value is the bolt count. The one-second wait lets the cloud arrive, then bolts
    // fall 0.2 s apart, so 5 bolts take one second, and afterwards the cloud is sent back.
    int bolts = (int)spellToActivate.GetEffectValue(false);
    yield return new WaitForSeconds(1f);
    for (int i = 0; i < bolts; i++)
    {
      yield return new WaitForSeconds(0.2f);
      FireThunderBolt(spellToActivate);
    }
    yield return new WaitForSeconds(1f);
    StopSpell(ResearchID.GoodSpellThunder);
    cloudDestination = new Vector3(10, 2.5f, 0);
  }

  public void FireThunderBolt(Research spellToActivate)
  {
    Transform newProjectile = Instantiate(thunderBolt.transform, new Vector3(Random.Range(0.5f, 1.5f), 1.8f, 0), Quaternion.identity);
    // Each bolt aims at a point near x 1 rather than at an enemy. It deals twice the total DPS,
    // scaled by the thunderbolt bonus, whatever the effect value is.
    newProjectile.GetComponent<Projectile>().Initialize(new Vector3(1 + Random.Range(0, -0.2f), -0.1f, 0), GetEntityManager().GetTotalDPS(InVillainMode()) * 2 * (1 + GetLevelManager().GetBonus(BonusID.BonusThunderbolt) / 100));
  }

  public void FireFireBallSpell(double newDamage)
  {
    // The spawn x is -10 to -8 in good mode and 8 to 10 in villain mode.
    float XPos = -10;
    if (InVillainMode())
    {
      XPos = 8;
    }
    if (GetEntityManager().GetFirstActiveEnemy() != null)
    {
      Transform newProjectile = Instantiate(fireBall.transform, new Vector3(XPos + Random.Range(0f, 2f), 1 + Random.Range(0f, 1f), 0), Quaternion.identity);
      newProjectile.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(0, -0.1f, 0), newDamage);
    }
    // A fireball is instant, so its flag clears here even when no enemy was found and nothing was
    // fired.
    StopSpell(ResearchID.GoodSpellFireBall);
  }

  public void ActivateSpell(int number)
  {
    StartSpell(GetSpellByOrder(number));
  }

  /// <summary>
  /// Good spells are searched first, so an ID present in both arrays resolves to the good one;
  /// returns null when the ID is absent.
  /// </summary>
  public Research GetSpellByID(ResearchID researchID)
  {
    for (int i = 0; i < goodSpells.Length; i++)
    {
      if (goodSpells[i].researchID == researchID)
      {
        return goodSpells[i];
      }
    }

    for (int i = 0; i < evilSpells.Length; i++)
    {
      if (evilSpells[i].researchID == researchID)
      {
        return evilSpells[i];
      }
    }
    return null;
  }

  public Research GetSpellByOrder(int number)
  {
    Research[] allSpells = goodSpells;
    if (InVillainMode())
    {
      allSpells = evilSpells;
    }
    // Only the upper bound is checked, so number must not be negative.
    if (number < allSpells.Length && allSpells[number] != null)
    {
      return allSpells[number];
    }
    return null;
  }

  public int GetAcitveSpellNumber()
  {
    int unlockedCount = 0;
    Research[] allSpells = goodSpells;
    if (InVillainMode())
    {
      allSpells = evilSpells;
    }

    for (int i = 0; i < allSpells.Length - 1; i++)
    {
      if (allSpells[i].IsUnlocked())
      {
        unlockedCount += 1;
      }
    }

    return unlockedCount;
  }
}
