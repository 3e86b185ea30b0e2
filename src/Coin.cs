using UnityEngine;

/// <summary>
/// A drop from a kill, the gold rain or a flying coin. It rises for a moment, then is collected
/// and pays what it carries (gold, gems, or boss points: hearts for the good army, skulls for the
/// evil one) to the army it dropped for.
/// </summary>
public class Coin : GameClass
{
    public RewardType rewardType;

    private double value;
    private bool evil;
    private float timer;

    const float collectTime = 0.5f;
    const float riseSpeed = 1f;

    public void Initialize(double newValue, bool newEvil)
    {
        value = newValue;
        evil = newEvil;
    }

    void Update()
    {
        timer += Time.deltaTime;
        transform.position += new Vector3(0, riseSpeed * Time.deltaTime, 0);
        if (timer >= collectTime)
        {
            Collect();
        }
    }

    void Collect()
    {
        if (rewardType == RewardType.Gem)
        {
            GetGameManager().AddGems((int)value);
        }
        else if (rewardType == RewardType.Heart || rewardType == RewardType.Skull)
        {
            GetGameManager().AddUnearnedBossPoints((int)value, evil);
            GetUIManager().coreUI.PulseAmount(3);
        }
        else
        {
            GetGameManager().AddGold(value, evil);
        }
        GetSoundManager().ColletCoinSound();
        Destroy(gameObject);
    }
}
