using UnityEngine;

/// <summary>
/// The weekly event's offer: the active event's IAP item on a bundle panel, whose buy button goes
/// through the store.
/// </summary>
public class EventInAppUI : UITab
{
    public BundleIAP eventBundle;

    public override int GetMaxPageNumber()
    {
        return 0;
    }

    /// <summary>
    /// The offer changes with the week's event, so the panel is pointed at it before each refresh.
    /// </summary>
    public override void SetButtons()
    {
        eventBundle.iapItem = GetWeeklyEventManager().GetActiveWeeklyEvent().GetIAPItem();
    }

    public override void UpdatePanel()
    {
        eventBundle.UpdatePanel();
    }
}
