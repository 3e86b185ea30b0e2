/*
 * Holds one location's scene data and its persistent flags, saved as 1 or 0 under keys built from
 * the location ID's name plus "Unlocked" or "Pressed". Battle locations report the game's battle
 * distance instead of their stored distance.
 */
using UnityEngine;
[System.Serializable]
public class Location : GameClass
{
    public LocationID locationID;
    public Vector3 startPosition = new Vector3(3, 0, 0);
    public Sprite sky;
    public string locationName;
    public Background locationBackground;
    public AchievementID achievementID;
    public int locationDistance;
    public AudioClip locationClip;
    public Location secondLocation;
    /// <summary>
    /// The two battle IDs take their distance from the game manager, so it can differ from the
    /// serialized locationDistance.
    /// </summary>
    public int GetLocationDistance()
    {
        if (locationID == LocationID.EvilBattle | locationID == LocationID.GoodBattle)
        {
            return GetGameManager().GetBattleDistance();
        }
        return locationDistance;
    }
    /// <summary>
    /// Only a stored value of exactly 1 counts as unlocked; any other value reads as locked.
    /// </summary>
    public bool IsLocationUnlocked()
    {
        if (GetSaveManager().GetSaveData(locationID + "Unlocked")==1)
        {
            return true;
        }
        return false;
    }
    public bool IsLocationPressed()
    {
        if (GetSaveManager().GetSaveData(locationID + "Pressed") == 1)
        {
            return true;
        }
        return false;
    }
    public void CheckAchievement()
    {
        if (IsLocationUnlocked())
        {
            GetAchievementManager().CompleteAchievement(achievementID, 1);
        }
    }
    public void PressLocation()
    {
        GetSaveManager().SaveData(locationID + "Pressed", 1);
    }
    /// <summary>
    /// Saves the flag, then rechecks this location's achievement, which completes now that it is
    /// unlocked.
    /// </summary>
    public void UnlockLocation()
    {
        GetSaveManager().SaveData(locationID + "Unlocked", 1);
        CheckAchievement();
    }
    /// <summary>
    /// Locking also clears the pressed flag.
    /// </summary>
    public void LockLocation()
    {
        GetSaveManager().SaveData(locationID + "Unlocked", 0);
        UnPressLocation();
    }

    public void UnPressLocation()
    {
        GetSaveManager().SaveData(locationID + "Pressed", 0);
    }
}
