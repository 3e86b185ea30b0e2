using UnityEngine;

public class FlyingCoin : GameClass
{
}
