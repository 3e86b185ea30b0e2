using UnityEngine;

public class Coin : GameClass
{
    private double value;
    private bool evil;

    public void Initialize(double newValue, bool newEvil)
    {
        value = newValue;
        evil = newEvil;
    }
}
