using UnityEngine;
using UnityEngine.UI;

public class ConversationManager : GameClass
{
    public Text mainText;

    public void Initialize()
    {
    }

    public void StartBossConversation(Conversation conversation)
    {
    }

    public void StartUnlockConversation(Conversation conversation)
    {
    }

    public void FinishConversation()
    {
    }
}
