using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Plays the boss and hero-unlock conversations at the main location: one line at a time on
/// mainText, held over whoever says it, then the text clears. The ambient conversations of
/// BackgroundConversationalManager use the same text.
/// </summary>
public class ConversationManager : GameClass
{
    public Text mainText;
    public Conversation activeConversation;
    public int conversationProgress = 0;

    private RectTransform mainTextHolder;

    /// <summary>
    /// Each line stays 4 seconds, so a boss's two lines fill the 8 seconds it waits.
    /// </summary>
    const float lineTime = 4f;

    /// <summary>
    /// The text sits this high over the speaker's feet.
    /// </summary>
    static readonly Vector3 speakerOffset = new Vector3(0, 2f, 0);

    public void Initialize()
    {
        mainTextHolder = mainText.GetComponent<RectTransform>();
        mainText.text = string.Empty;
    }

    public void StartBossConversation(Conversation conversation)
    {
        StartConversation(conversation);
    }

    public void StartUnlockConversation(Conversation conversation)
    {
        StartConversation(conversation);
    }

    private void StartConversation(Conversation conversation)
    {
        StopAllCoroutines();
        activeConversation = conversation;
        conversationProgress = 0;
        StartCoroutine(ConversationIEnumerator());
    }

    private IEnumerator ConversationIEnumerator()
    {
        while (conversationProgress < activeConversation.GetConversationLength())
        {
            ProgressConversation();
            yield return new WaitForSeconds(lineTime);
            conversationProgress++;
        }
        FinishConversation();
    }

    private void ProgressConversation()
    {
        Transform speaker = FindSpeaker(activeConversation.GetSpeaker(conversationProgress));
        if (speaker != null)
        {
            mainTextHolder.position = speaker.position + speakerOffset;
        }
        mainText.text = activeConversation.GetText(conversationProgress);
    }

    /// <summary>
    /// A speaker who is not one of the heroes on the field is the one facing them: the boss in
    /// front.
    /// </summary>
    private Transform FindSpeaker(EntityID id)
    {
        PlayerEntity player = GetEntityManager().FindActivePlayerEntityByID(id);
        if (player != null)
        {
            return player.transform;
        }
        EnemyEntity enemy = GetEntityManager().GetFirstActiveEnemy();
        if (enemy != null)
        {
            return enemy.transform;
        }
        return null;
    }

    public void FinishConversation()
    {
        StopAllCoroutines();
        mainText.text = string.Empty;
        if (activeConversation != null)
        {
            activeConversation.CompleteConversation();
        }
        activeConversation = null;
        conversationProgress = 0;
    }
}
