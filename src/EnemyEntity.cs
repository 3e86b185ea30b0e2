using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy in front of the army. Bosses, towers and events derive from it. While the level moves
/// it walks toward the army to its place in the queue (number 1 in front), and the front one calls
/// InRange once when it arrives. Its death pays for the kill and hands its slot back to the
/// EntityManager.
/// </summary>
public class EnemyEntity : GameEntity
{
    public EnemyID enemyID;
    public double maxHealth;
    public bool indestructable;
    public Conversation bossConversation;

    [Header("Skins")]
    public EnemySkin[] goodSkins; //The looks met by the good army
    public EnemySkin[] evilSkins; //The looks met by the evil army

    private int entityNumber;
    private double tempHealth;
    private bool dead;
    private bool frozen;
    private bool inRange;
    private bool sheep;
    private int poisonTime;
    private double poisonDamage;

    /// <summary>
    /// The front enemy stops 1 unit ahead of the main hero at x = 0, the others 1 unit apart behind
    /// it: the spacing they are spawned with.
    /// </summary>
    const float frontPosition = 1f;
    const float spacing = 1f;
    const float fadeTime = 1f;

    /// <summary>
    /// A boss takes the look, name and conversation of the side's boss for its distance. Others
    /// take the skin of the restored EnemyID, or with 0 (or an ID with no skin) one that fits the
    /// distance; the skin also sets the enemy's type.
    /// </summary>
    public void Initialize(int number, bool start, int newEnemyID)
    {
        if (IsBoss())
        {
            SetBoss();
        }
        else
        {
            EnemySkin skin = null;
            if (newEnemyID != 0)
            {
                skin = GetEnemySkinBasedOnID((EnemyID)newEnemyID);
            }
            if (skin == null)
            {
                skin = GetEnemySkinBasedOnDistance((int)GetGameManager().GetDistance());
            }
            if (skin != null)
            {
                enemyID = skin.enemyID;
                race = skin.race;
                role = skin.role;
                skeleton.SwapSkeleton(skin.GetSkeleton());
            }
        }
        // Enemies face the army: left in hero mode, right in villain mode.
        if (InVillainMode())
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        SetMaxHealth();
        tempHealth = maxHealth;
        SetEntityNumber(number);
        Moving();
    }

    /// <summary>
    /// Boss slots sit every 100 steps, so the boss at 100 is the first of the list. Past the end of
    /// the list the bosses come round again, without their conversation.
    /// </summary>
    void SetBoss()
    {
        PlayerEntity[] bosses = GetEntityManager().goodBosses;
        if (InVillainMode())
        {
            bosses = GetEntityManager().evilBosses;
        }
        int bossNumber = GetEntityManager().GetNextBossDistance() / 100 - 1;
        PlayerEntity boss = bosses[bossNumber % bosses.Length];
        GetComponent<BossEntity>().linkedPlayer = boss;
        entityName = boss.entityName;
        weaponType = boss.weaponType;
        race = boss.race;
        gender = boss.gender;
        creatureClass = boss.creatureClass;
        role = boss.role;
        if (bossNumber < bosses.Length)
        {
            bossConversation = boss.bossConversation;
        }
        skeleton.SwapSkeleton(boss.GetSkeleton());
    }

    /// <summary>
    /// The front enemy's health is shown on the shared bar at the top of the screen.
    /// </summary>
    public void SetEntityNumber(int number)
    {
        entityNumber = number;
        if (entityNumber == 1)
        {
            UpdateHealthBar();
        }
    }

    void UpdateHealthBar()
    {
        GetEntityManager().enemyHealthBar.UpdateProgressBar(tempHealth, maxHealth);
    }

    /// <summary>
    /// A spell freezes every enemy until the spell ends (SetNotFrozen); a curse freezes one enemy
    /// until it dies.
    /// </summary>
    public void SetFrozen(bool fromSpell)
    {
        frozen = true;
    }

    public void SetNotFrozen()
    {
        frozen = false;
    }

    public bool IsBoss()
    {
        return GetComponent<BossEntity>() != null;
    }

    public virtual bool IsGameEvent()
    {
        return false;
    }

    public bool IsDead()
    {
        return dead;
    }

    /// <summary>
    /// The death path, also used as an instant kill. A fight (not an event such as the quest giver
    /// or the perk tower) drops its gold, and a boss its boss points, counts the kill for the army
    /// swap, the statistics and the quest. The slot is given back before OnDead, which reads the
    /// boss distance saved there.
    /// </summary>
    public void SetDead()
    {
        if (dead)
        {
            return;
        }
        dead = true;
        tempHealth = 0;
        animator.SetInteger("Health", 0);
        animator.SetTrigger("TriggerHurt");
        if (!IsGameEvent() && GetComponent<TowerEntity>() == null)
        {
            GetLevelManager().InstantiateCoin(transform.position + new Vector3(0, 0.5f, 0), GetGameManager().CalculateBaseGoldPerEnemy());
            if (IsBoss())
            {
                // One boss point for every 100 steps of the boss's distance.
                GetLevelManager().InstantiateBossPoint(transform.position + new Vector3(0.5f, 0.5f, 0), GetEntityManager().GetNextBossDistance() / 100);
            }
            GetGameManager().SetKillCount(GetGameManager().GetKillCount() + 1);
            if (IsBoss())
            {
                GetLevelManager().TrackBossKill();
            }
            else
            {
                GetLevelManager().TrackEnemyKill();
            }
            if (GetQuestManager().IsQuestActive() && (int)enemyID == GetQuestManager().GetQuestKillTarget())
            {
                GetQuestManager().ProgressQuest();
            }
        }
        GetEntityManager().RemoveEnemyEntity(entityNumber);
        OnDead();
        StartCoroutine(DeathIEnumerator());
    }

    /// <summary>
    /// The body fades out and is removed. A boss's kill panel opens once the fade is over, by when
    /// its coins have been collected, so the panel shows them.
    /// </summary>
    IEnumerator DeathIEnumerator()
    {
        float timer = 0;
        while (timer < fadeTime)
        {
            skeleton.Fade();
            timer += Time.deltaTime;
            yield return null;
        }
        if (IsBoss())
        {
            GetUIManager().ShowBossKillUI(true);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Once only: the body becomes the shared sheep and the enemy loses a quarter of its health.
    /// </summary>
    public void BecomeSheep()
    {
        if (sheep || dead)
        {
            return;
        }
        sheep = true;
        skeleton.SwapSkeleton(GetEntityManager().sheepSkeleton);
        tempHealth = tempHealth * 0.75d;
        if (entityNumber == 1)
        {
            UpdateHealthBar();
        }
    }

    /// <summary>
    /// Deals the damage once a second for the given seconds. A new dose replaces the one running.
    /// </summary>
    public void PoisonEnemy(int seconds, double damagePerSecond)
    {
        bool running = poisonTime > 0;
        poisonTime = seconds;
        poisonDamage = damagePerSecond;
        if (!running)
        {
            StartCoroutine(PoisonIEnumerator());
        }
    }

    IEnumerator PoisonIEnumerator()
    {
        while (poisonTime > 0 && !dead)
        {
            yield return new WaitForSeconds(1);
            poisonTime--;
            DamageEntity(poisonDamage, false);
        }
        poisonTime = 0;
    }

    /// <summary>
    /// Nothing gets through while indestructable. A frozen enemy takes double damage, and the tap
    /// modes double or triple every hit while they last, as the DPS readout shows.
    /// </summary>
    public void DamageEntity(double damage, bool critical)
    {
        if (dead || indestructable)
        {
            return;
        }
        if (frozen)
        {
            damage = damage * 2;
        }
        if (GetLevelManager().IsInTripleMode())
        {
            damage = damage * 3;
        }
        else if (GetLevelManager().IsInDoubleMode())
        {
            damage = damage * 2;
        }
        tempHealth -= damage;
        OnDamage();
        if (entityNumber == 1)
        {
            UpdateHealthBar();
        }
        if (tempHealth <= 0)
        {
            SetDead();
        }
    }

    public double GetMaxHealth()
    {
        return maxHealth;
    }

    public double GetTempHealth()
    {
        return tempHealth;
    }

    public virtual void SetMaxHealth()
    {
        maxHealth = GetGameManager().GenerateEnemyMaxHealth();
    }

    public virtual void OnDead()
    {
    }

    public virtual void OnDamage()
    {
    }

    /// <summary>
    /// A plain enemy stops the army; the bosses and events add their own start.
    /// </summary>
    public virtual void InRange()
    {
        Stopped();
    }

    public void Stopped()
    {
        GetEntityManager().EnemyStopped(entityNumber);
    }

    /// <summary>
    /// Subscribes only while enabled, as the heroes do, so a removed enemy hears no more.
    /// </summary>
    private void OnEnable()
    {
        GameManager.gameManager.levelManager.moving += Moving;
    }

    private void OnDisable()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
    }

    public override void Moving()
    {
        if (GetLevelManager().IsMoving())
        {
            animator.SetFloat("VelocityX", 3f);
        }
        else
        {
            animator.SetFloat("VelocityX", 0f);
        }
    }

    /// <summary>
    /// While the level moves the enemy closes in at the army's pace (one step of distance is 2
    /// units on screen) until it reaches its place in the queue.
    /// </summary>
    void Update()
    {
        if (dead || !GetLevelManager().IsMoving())
        {
            return;
        }
        float direction = 1;
        if (InVillainMode())
        {
            direction = -1;
        }
        float stopPosition = (frontPosition + spacing * (entityNumber - 1)) * direction;
        float step = GetLevelManager().GetMoveSpeed() * Time.deltaTime;
        Vector3 position = transform.position;
        if ((position.x - stopPosition) * direction > step)
        {
            transform.position = new Vector3(position.x - step * direction, position.y, position.z);
            return;
        }
        transform.position = new Vector3(stopPosition, position.y, position.z);
        if (entityNumber == 1 && !inRange)
        {
            inRange = true;
            InRange();
        }
    }

    EnemySkin[] GetSkins()
    {
        if (InVillainMode())
        {
            return evilSkins;
        }
        return goodSkins;
    }

    /// <summary>
    /// Any of the side's skins allowed at this distance (its skeleton's minDistance) may come, so
    /// the early kinds keep appearing further on. Null when the side has none.
    /// </summary>
    public EnemySkin GetEnemySkinBasedOnDistance(int distance)
    {
        List<EnemySkin> skins = new List<EnemySkin>();
        EnemySkin[] sideSkins = GetSkins();
        for (int i = 0; i < sideSkins.Length; i++)
        {
            if (sideSkins[i].GetSkeleton().minDistance <= distance)
            {
                skins.Add(sideSkins[i]);
            }
        }
        if (skins.Count == 0)
        {
            return null;
        }
        return skins[Random.Range(0, skins.Count)];
    }

    public EnemySkin GetEnemySkinBasedOnID(EnemyID id)
    {
        EnemySkin[] sideSkins = GetSkins();
        for (int i = 0; i < sideSkins.Length; i++)
        {
            if (sideSkins[i].enemyID == id)
            {
                return sideSkins[i];
            }
        }
        return null;
    }
}
