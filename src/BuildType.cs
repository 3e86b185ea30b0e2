/// <summary>
/// Names three build kinds, each after the platform it targets.
/// </summary>
public enum BuildType
{
    Google,
    Amazon,
    iOS
}
