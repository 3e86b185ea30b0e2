/*
 * Base for tabbed pages with a name, a clamped page number, and hooks that subclasses override to
 * draw buttons and contents.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITab : GameClass
{
    public string tabName;
    public int pageNumber;
    public Transform panel;
    public bool hideMovePanel;

    public bool showGems;
    public bool showBossPoints;

    public virtual string GetTabName()
    {
        return tabName;
    }

    public virtual int GetMaxPageNumber()
    {
        return 1;
    }

    /// <summary>
    /// The new page is clamped to the range 0 to GetMaxPageNumber. From page 1 with a maximum of 1,
    /// +3 stays at 1 and -5 gives 0. SetButtons and then UpdatePanel redraw the page.
    /// </summary>
    public void ChangePageNumber(int modifier)
    {
        if (pageNumber + modifier > GetMaxPageNumber())
        {
            pageNumber = GetMaxPageNumber();
        }
        else if (pageNumber + modifier < 0)
        {
            pageNumber = 0;
        }
        else
        {
            pageNumber = pageNumber + modifier;
        }

        SetButtons();
        UpdatePanel();
    }

    public virtual void SetButtons()
    {
    }

    public virtual void UpdatePanel()
    {
    }

    public virtual void UpdateTime()
    {
    }

    public void HideTab()
    {
        panel.gameObject.SetActive(false);
    }

    public void ShowTab()
    {
        panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pages are zero-based internally, so page 0 with a maximum of 1 reads "1/2".
    /// </summary>
    public string GetPageNumberAsString()
    {
        return (pageNumber + 1) + "/" + (GetMaxPageNumber() + 1);
    }
}
