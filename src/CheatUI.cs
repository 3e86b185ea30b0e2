/*
 * Pages through the cheats two at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatUI : UITab 
{
    public CheatButton cheatButton1;
    public CheatButton cheatButton2;
    
    public override int GetMaxPageNumber()
    {
        // Integer division by the two slots per page; for example, a count of 4 gives 2.
        return GetCheatManager().GetAcitveCheatNumber() / 2;
    }

    public override void UpdatePanel()
    {
        cheatButton1.UpdatePanel();
        cheatButton2.UpdatePanel();
    }

    public override void SetButtons()
    {
        // Page n shows the cheats at positions 2n and 2n + 1; for example, page 1 shows positions
        // 2 and 3.
        cheatButton1.Initialize((pageNumber * 2));
        cheatButton2.Initialize((pageNumber * 2) + 1);
    }
}
