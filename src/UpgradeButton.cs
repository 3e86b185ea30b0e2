using UnityEngine;

/// <summary>
/// One hero row of HeroUI, bound to the active hero at the given order.
/// </summary>
public class UpgradeButton : GameClass
{
    private PlayerEntity activePlayer;

    public void Initialize(int order)
    {
        activePlayer = GetEntityManager().GetPlayerEntityByOrder(order);
    }

    public void UpdateButton()
    {
    }

    public void UpdateText()
    {
    }
}
