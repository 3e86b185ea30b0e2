using UnityEngine;

/// <summary>
/// One line per index: speakers[i] says lines[i].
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

    public void CompleteConversation()
    {
    }
}
