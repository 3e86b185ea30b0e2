/*
 * A tab that shows one research at a time through a single ResearchButton, using the page number
 * as the research order and taking its title from the current location.
 */
using UnityEngine;

public class ResearchUI : UITab
{
    public ResearchButton researchButton;

    public override string GetTabName()
    {
        // EvilCurses is checked before the main location, and any location not listed gives an
        // empty title.
        string tabName = string.Empty;
        if (GetLocation().locationID == LocationID.EvilCurses)
        {
            tabName = "Temple";
        }
        else if (IsMainLocation())
        {
            tabName = "Spells";
        }
        else if (GetLocation().locationID == LocationID.EvilPit)
        {
            tabName = "Pits";
        }
        else if (GetLocation().locationID == LocationID.GoodLab)
        {
            tabName = "Lab";
        }
        else if (GetLocation().locationID == LocationID.GoodBarracks)
        {
            tabName = "Barracks";
        }
        return tabName;
    }

    public override void UpdateTime()
    {
        researchButton.UpdateResearchTime();
    }

    /// <summary>
    /// Returns the last valid zero-based page index, not a count.
    /// </summary>
    public override int GetMaxPageNumber()
    {
        return GetResearchManager().GetActiveResearchNumber();
    }

    public override void SetButtons()
    {
        bool showLevel = true;
        if (GetLocation().locationID == LocationID.GoodBarracks)
        {
            showLevel = false;
        }
        researchButton.Initialize(pageNumber, showLevel);
    }

    /// <summary>
    /// UpdateButton first refreshes the current research; SetButtons then reloads the research for
    /// pageNumber, which updates the button again.
    /// </summary>
    public override void UpdatePanel()
    {
        researchButton.UpdateButton();
        SetButtons();
    }
}
