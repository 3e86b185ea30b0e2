/// <summary>
/// Screen shape classes; no member is zero, so the default value is unnamed.
/// </summary>
public enum AspectRatio
{
    Normal = 1,
    Pixel = 2,
    iPhonex = 3,
}
