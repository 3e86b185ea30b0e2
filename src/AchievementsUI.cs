using UnityEngine;
/// <summary>
/// The UI which shows the three different achievements.
/// This can be page turned through to see all achievements.
/// </summary>
public class AchievementsUI : UITab
{
    public AchievementButton achievementButton1;
    public AchievementButton achievementButton2;
    public AchievementButton achievementButton3;
    /// <summary>
    /// Gets the maximum page number of the achievementUI.
    /// This is used by swiping to calculate when we have reached a boundary.
    /// </summary>
    public override int GetMaxPageNumber()
    {
        // Three per page, zero-based: 7 achievements give (7-1)/3 = 2, so pages 0 to 2; an empty
        // list gives 0.
        return (GetAchievementManager().sortedAchievements.Count-1) / 3;
    }

    public override void SetButtons()
    {
        // Resorting each time keeps the order matching the current mode.
        GetAchievementManager().SortList();
       
        achievementButton1.Initialize( (pageNumber * 3));
        achievementButton2.Initialize ((pageNumber * 3) + 1);
        achievementButton3.Initialize((pageNumber * 3) + 2);
    }
    /// <summary>
    /// Updates the data on the panel.
    /// </summary>
    public override void UpdatePanel()
    {
        achievementButton1.UpdatePanel();
        achievementButton2.UpdatePanel();
        achievementButton3.UpdatePanel();
        // Buttons are refreshed, then reassigned and refreshed again through Initialize.
        SetButtons();

    }
}
