using UnityEngine;

/// <summary>
/// An enemy in front of the army. Bosses, towers and events derive from it.
/// </summary>
public class EnemyEntity : GameEntity
{
    public EnemyID enemyID;
    public double maxHealth;
    public bool indestructable;
    public Conversation bossConversation;

    private int entityNumber;
    private double tempHealth;
    private bool dead;
    private bool frozen;

    public void Initialize(int number, bool start, int newEnemyID)
    {
        SetEntityNumber(number);
        if (newEnemyID != 0)
        {
            enemyID = (EnemyID)newEnemyID;
        }
        SetMaxHealth();
        tempHealth = maxHealth;
    }

    public void SetEntityNumber(int number)
    {
        entityNumber = number;
    }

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

    public void SetDead()
    {
        dead = true;
        tempHealth = 0;
    }

    public void BecomeSheep()
    {
    }

    public void PoisonEnemy(int seconds, double damagePerSecond)
    {
    }

    public void DamageEntity(double damage, bool critical)
    {
        if (dead || indestructable)
        {
            return;
        }
        // A frozen enemy takes double damage.
        if (frozen)
        {
            damage = damage * 2;
        }
        tempHealth -= damage;
        OnDamage();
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

    public virtual void InRange()
    {
    }

    public void Stopped()
    {
        GetEntityManager().EnemyStopped(entityNumber);
    }

    public EnemySkin GetEnemySkinBasedOnDistance(int distance)
    {
        return null;
    }

    public EnemySkin GetEnemySkinBasedOnID(EnemyID id)
    {
        return null;
    }
}
