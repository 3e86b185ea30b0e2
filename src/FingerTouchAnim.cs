using UnityEngine;

public class FingerTouchAnim : GameClass
{
}
