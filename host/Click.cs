using UnityEngine;

/// <summary>
/// A button's click as the engine's scene file wires it: the script and public handler it calls, with the
/// argument it passes, if any. A button may carry several; a click calls them all in turn.
/// </summary>
public class Click : MonoBehaviour
{
    public MonoBehaviour script;
    public string handler;
    public string argument;
}
