using UnityEngine;

public class CriticalText : GameClass
{
    private double damage;

    public void Initalize(double newDamage)
    {
        damage = newDamage;
    }
}
