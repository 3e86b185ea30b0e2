/*
 * A single-page tab holding the gem mine button and the gold mine button, forwarding timer and
 * panel updates to both.
 */
using UnityEngine;

public class MineClaimUI : UITab
{
    public MineButton gemMine;
    public MineButton goldMine;

    public override int GetMaxPageNumber()
    {
        return 0;
    }

    public override void UpdateTime()
    {
        gemMine.UpdateTime();
        goldMine.UpdateTime(); 
    }
    public override void SetButtons()
    {
        gemMine.Initialize(true);
        goldMine.Initialize(false);
    }
    public override void UpdatePanel()
    {
        gemMine.UpdateButton();
        goldMine.UpdateButton();
        // SetButtons re-initializes both buttons, which runs UpdateButton again after the calls
        // above.
        SetButtons();
    }
}
