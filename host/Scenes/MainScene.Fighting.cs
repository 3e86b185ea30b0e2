using UnityEngine;
using static Scene;

/// <summary>The Main scene's enemies, bosses, quest givers, towers, coins and perks.</summary>
public static partial class MainScene
{
    /// <summary>An enemy prefab of the given kind: its body on the "Enemy" layer with a collider that shots can reach.</summary>
    public static T Enemy<T>(string name) where T : EnemyEntity, new()
    {
        T enemy = Prefab<T>(name);
        enemy.gameObject.layer = LayerMask.NameToLayer("Enemy");
        enemy.animator = enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
        Body(enemy);
        enemy.skeleton = enemy.gameObject.AddComponent<Skeleton>();
        enemy.skeleton.SetSkeleton();
        return enemy;
    }

    /// <summary>A coin prefab: what it pays is set when it drops.</summary>
    public static Coin CoinPrefab(string name)
    {
        Coin coin = Prefab<Coin>(name);
        coin.gameObject.AddComponent<SpriteRenderer>();
        return coin;
    }

    static partial void Fighting()
    {
        EntityManager entities = game.entityManager;
        entities.enemyBase = Enemy<EnemyEntity>("Enemy");
        entities.bossBase = Enemy<BossEntity>("Boss");
        entities.questGiverBase = Enemy<QuestGiver>("QuestGiver");
        entities.questGiverBase.enemyID = EnemyID.QuestGiver;
        entities.goodTower = Enemy<TowerEntity>("GoodTower");
        entities.goodTower.enemyID = EnemyID.Tower;
        entities.evilTower = Enemy<TowerEntity>("EvilTower");
        entities.evilTower.enemyID = EnemyID.Tower;
        entities.enemyHealthBar = Make<ProgressBar>("EnemyHealthBar", core.mainPanel);
        entities.flyingCoin = Prefab<FlyingCoin>("FlyingCoin");
        entities.flyingBomb = Prefab<FlyingBomb>("FlyingBomb");

        LevelManager level = game.levelManager;
        level.coin = CoinPrefab("Coin");
        level.gem = CoinPrefab("Gem");
        level.goodBossPoint = CoinPrefab("GoodBossPoint");
        level.evilBossPoint = CoinPrefab("EvilBossPoint");
        level.goodTap = Make<FingerTouchAnim>("GoodTap", level);
        level.evilTap = Make<FingerTouchAnim>("EvilTap", level);
    }
}
