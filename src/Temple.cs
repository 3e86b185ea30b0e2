/*
 * Shows the levels of the first three research entries returned by GetLocation1ResearchByOrder,
 * each as a stack of objects with a curse transform on top that is visible only while that
 * research is unlocked. UpdateTemple redraws all three stacks. It runs on Awake, on every enable
 * and whenever the research manager raises upgradeResearchOrSpell, so the display follows upgrades
 * without polling. OnDisable and OnDestroy remove the subscription so a hidden or destroyed temple
 * is not redrawn.
 */
using UnityEngine;

public class Temple : GameClass
{
    public Transform[] stack1;
    public Transform curse1;

    public Transform[] stack2;
    public Transform curse2;

    public Transform[] stack3;
    public Transform curse3;

    void Awake()
    {
        GetResearchManager().upgradeResearchOrSpell += UpdateTemple;
        UpdateTemple();
    }

    void OnDestroy()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateTemple;
    }

    void OnEnable()
    {
        // Awake has already subscribed on the first enable; one subscription is kept.
        GetResearchManager().upgradeResearchOrSpell -= UpdateTemple;
        GetResearchManager().upgradeResearchOrSpell += UpdateTemple;
        UpdateTemple();
    }

    void OnDisable()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateTemple;
    }

    /// <summary>
    /// Order indices 0, 1 and 2 pair with stack1/curse1, stack2/curse2 and stack3/curse3.
    /// Positioning runs before visibility is set, so a locked curse is still moved to its height
    /// while it is hidden.
    /// </summary>
    public void UpdateTemple()
    {
        PositionStack(stack1, curse1, GetResearchManager().GetLocation1ResearchByOrder(0).GetLevel());
        PositionStack(stack2, curse2, GetResearchManager().GetLocation1ResearchByOrder(1).GetLevel());
        PositionStack(stack3, curse3, GetResearchManager().GetLocation1ResearchByOrder(2).GetLevel());

        if (GetResearchManager().GetLocation1ResearchByOrder(0).IsUnlocked())
        {
            curse1.gameObject.SetActive(true);
        }
        else
        {
            curse1.gameObject.SetActive(false);
        }

        if (GetResearchManager().GetLocation1ResearchByOrder(1).IsUnlocked())
        {
            curse2.gameObject.SetActive(true);
        }
        else
        {
            curse2.gameObject.SetActive(false);
        }

        if (GetResearchManager().GetLocation1ResearchByOrder(2).IsUnlocked())
        {
            curse3.gameObject.SetActive(true);
        }
        else
        {
            curse3.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first level entries are shown and the rest hidden. For example, level 2 on a four-item
    /// stack shows items 0 and 1 and hides items 2 and 3. A level of zero or below hides them all.
    /// </summary>
    public void PositionStack(Transform[] newStack, Transform newCurse, int level)
    {
        for (int i = 0; i < newStack.Length; i++)
        {
            if (i < level)
            {
                newStack[i].gameObject.SetActive(true);
            }
            else
            {
                newStack[i].gameObject.SetActive(false);
            }
        }

        // Only the local y changes, rising 0.5 per level, so level 3 puts the curse at y 1.5
        // whatever the stack length.
        newCurse.localPosition = new Vector3(newCurse.localPosition.x, level * 0.5f, newCurse.localPosition.z);
    }
}
