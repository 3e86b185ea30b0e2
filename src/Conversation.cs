using UnityEngine;

/// <summary>
/// One line per index: speakers[i] says lines[i]. The managers keep the progress, so the same
/// conversation can be played again from the start.
/// </summary>
public class Conversation : GameClass
{
    public EntityID[] speakers;
    public string[] lines;

    public int GetConversationLength()
    {
        return lines.Length;
    }

    public EntityID GetSpeaker(int number)
    {
        return speakers[number];
    }

    public string GetText(int number)
    {
        return lines[number];
    }

    /// <summary>
    /// Called by the manager that played it, when it ends or is cut short. A conversation keeps
    /// nothing of its own between plays, so there is nothing to reset.
    /// </summary>
    public void CompleteConversation()
    {
    }
}
