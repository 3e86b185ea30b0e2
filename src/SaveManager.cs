/*
 * A thin wrapper over PlayerPrefs for int, double, string and float values, flushed to disk every
 * 15 seconds by a coroutine that restarts itself.
 */
using System.Collections;
using UnityEngine;

public class SaveManager : GameClass
{
    void Start()
    {
        StartCoroutine(ManualSave());
    }

    IEnumerator ManualSave()
    {
        yield return new WaitForSeconds(15);
        PlayerPrefs.Save();
        StartCoroutine(ManualSave());
    }

    public void SaveData(string saveString, int saveValue)
    {
        PlayerPrefs.SetInt(saveString, saveValue);
    }

    public int GetSaveData(string saveString)
    {
        // A key that was never written reads as 0.
        return PlayerPrefs.GetInt(saveString);
    }

    public void SaveDataDouble(string saveString, double value)
    {
        // Doubles are stored as text, because PlayerPrefs has no double type.
        PlayerPrefs.SetString(saveString, value.ToString());
    }

    public double GetSaveDataDouble(string saveString)
    {
        // A key that was never written returns an empty string, which this check turns into 0
        // instead of converting it.
        if (PlayerPrefs.GetString(saveString) == string.Empty)
        {
            return 0;
        }
        return System.Convert.ToDouble(PlayerPrefs.GetString(saveString));
    }

    public void SaveDataString(string saveString, string saveValue)
    {
        PlayerPrefs.SetString(saveString, saveValue);
    }

    public string GetSaveDataString(string saveString)
    {
        return PlayerPrefs.GetString(saveString);
    }

    public void SaveDataFloat(string saveString, float saveValue)
    {
        PlayerPrefs.SetFloat(saveString, saveValue);
    }

    public float GetSaveDataFloat(string saveString)
    {
        return PlayerPrefs.GetFloat(saveString);
    }
}
