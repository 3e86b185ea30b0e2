using UnityEngine;
/// <summary>
/// Background class links to the frozen background and whether it is a connector between biomes.
/// </summary>
public class Background : GameClass
{
    public Background frozenBackground;
    /// <summary>
    /// A connector is the blend piece between two biomes; crossing it triggers the sky change.
    /// </summary>
    public bool connector;

    /// <summary>
    /// Frozen overlay is optional; backgrounds without one ignore freeze changes.
    /// </summary>
    public void HideFrozenBackground()
    {
        if (frozenBackground != null)
        {
            frozenBackground.gameObject.SetActive(false);
        }
    }

    public void ShowFrozenBackground()
    {
        if (frozenBackground != null)
        {
            frozenBackground.gameObject.SetActive(true);
        }
    }
}
