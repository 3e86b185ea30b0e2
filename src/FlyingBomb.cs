using UnityEngine;

public class FlyingBomb : GameClass
{
}
