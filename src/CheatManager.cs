/*
 * Holds every cheat and the sprites that cheat previews draw from, and looks cheats up by ID or by
 * list position.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour
{
    public Cheat[] cheats;
    public Sprite[] lightsabers;
    public Sprite[] furries;
    public Sprite crown;

    public Sprite GetRandomLightSaber()
    {
        return lightsabers[Random.Range(0, lightsabers.Length)];
    }

    public Sprite GetRandomAnimal()
    {
        return furries[Random.Range(0, furries.Length)];
    }

    public Sprite GetCrown()
    {
        return crown;
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// Linear search that returns the first cheat with the given ID, or null if none matches.
    /// </summary>
    public Cheat GetCheatByID(CheatID cheatID)
    {
        for (int a = 0; a < cheats.Length; a++)
        {
            if (cheats[a].cheatID == cheatID)
            {
                return cheats[a];
            }
        }
        return null;
    }

    public Cheat GetCheatByOrder(int number)
    {
        // Positions at or past the array length and empty array entries both give null.
        if (number < cheats.Length && cheats[number] != null)
        {
            return cheats[number];
        }
        return null;
    }

    public int GetAcitveCheatNumber()
    {
        int cheatCount = 0;
        // Counts loop passes, which comes to cheats.Length - 1 for a non-empty array and 0 for an
        // empty one; for example, five cheats give 4.
        for (int a = 0; a < cheats.Length - 1; a++)
        {
            cheatCount++;
        }
        return cheatCount;
    }
}
