/// <summary>
/// PlayerEntity passes the value to the animator as the "WeaponType" integer, so None is 0.
/// </summary>
public enum WeaponType
{
    None,
    Sword,
    Staff,
    Bow
}
