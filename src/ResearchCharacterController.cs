/*
 * Shows or hides a set of scene objects to mirror one research, either all at once by its unlocked
 * state or one object per level. UpdateMine looks the research up by ID and applies it, and it
 * runs again whenever the research manager raises its upgrade event.
 */
using UnityEngine;

public class ResearchCharacterController : GameClass
{
    public Transform[] characters;
    public ResearchID researchID;
    /// <summary>
    /// When true, every object follows IsUnlocked; when false, the objects follow the level count.
    /// </summary>
    public bool checkForUnlockInstead;

    /// <summary>
    /// Subscribes in both Awake and OnEnable, and unsubscribes in both OnDisable and OnDestroy.
    /// OnEnable drops an earlier subscription first, so there is never more than one.
    /// </summary>
    void Awake()
    {
        GetResearchManager().upgradeResearchOrSpell += UpdateMine;
        // Applied once at start so the scene is right before any upgrade event arrives.
        UpdateMine();
    }

    void OnDestroy()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateMine;
    }

    void OnEnable()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateMine;
        GetResearchManager().upgradeResearchOrSpell += UpdateMine;
    }

    void OnDisable()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateMine;
    }

    public void UpdateMine()
    {
        ShowPrisoners(characters, GetResearchManager().FindResearchByID(researchID));
    }

    public void ShowPrisoners(Transform[] newPrisoners, Research research)
    {
        if (checkForUnlockInstead)
        {
            for (int i = 0; i < newPrisoners.Length; i++)
            {
                if (research.IsUnlocked())
                {
                    newPrisoners[i].gameObject.SetActive(true);
                }
                else
                {
                    newPrisoners[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < newPrisoners.Length; i++)
            {
                // The first GetLevel objects are shown: with four objects at level 2, indexes 0
                // and 1 are active and 2 and 3 are hidden, and a level above the count shows them
                // all.
                if (i < research.GetLevel())
                {
                    newPrisoners[i].gameObject.SetActive(true);
                }
                else
                {
                    newPrisoners[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
