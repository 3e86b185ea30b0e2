/*
 * Shows random background conversations one line at a time in a shared text element, moving it
 * next to each speaker. A coroutine that restarts itself runs every four seconds. After one second
 * it shows the current line or ends the conversation. After three more it either starts a new
 * conversation once the cooldown runs out or moves to the next line. Finishing clears the text,
 * sets a new cooldown and restarts the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class BackgroundConversationalManager : GameClass
{

    public Conversation[] conversations;
    public EntityID[] entityIDs;
    /// <summary>
    /// Parallel to entityIDs: the offset at index i is used when entity i speaks.
    /// </summary>
    public Vector3[] positionOffsets;
    public Text mainText;
    private RectTransform mainTextHolder;

    public Conversation activeConversation;
    public int conversationProgress = 0;

    /// <summary>
    /// Counts down once per loop; Awake leaves it at zero, so the first check drops it to -1 and
    /// starts a conversation straight away.
    /// </summary>
    private int conversationCooldown;

    void Awake()
    {
        mainText = GetConversationManager().mainText;
        mainTextHolder = mainText.GetComponent<RectTransform>();

        Initialize();
    }

    public void Initialize()
    {
        StartCoroutine(UpdateConversationIEnumerator());
    }

    public void StartConversation()
    {
        activeConversation = conversations[Random.Range(0, conversations.Length)];
    }

    public void UpdateConversation()
    {
        if (activeConversation != null) // Conversation is in progress
        {
            if (conversationProgress < activeConversation.GetConversationLength()) // Talk
            {
                ProgressConversation();
            }
            else // End
            {
                FinishConversation();
            }
        }
    }

    private void ProgressConversation()
    {
        Vector3 offset = new Vector3(0, 0, 0);
        EntityID id = activeConversation.GetSpeaker(conversationProgress);
        // If the speaker appears more than once the last match wins; an unknown speaker keeps the
        // zero offset.
        for(int i = 0; i < entityIDs.Length; i++)
        {
            if(id == entityIDs[i])
            {
                offset = positionOffsets[i];
            }
        }

        mainTextHolder.anchoredPosition = offset;

        mainText.text = activeConversation.GetText(conversationProgress);
    }

    public void FinishConversation()
    {
        mainText.text = string.Empty;
        if (activeConversation != null)
            activeConversation.CompleteConversation();

        activeConversation = null;

        conversationProgress = 0;
        
        // Random.Range with ints excludes the upper bound, so the wait is 3 to 6 loop cycles,
        // about 12 to 24 seconds.
        conversationCooldown = Random.Range(3, 7);

        // Finishing runs inside the loop's own coroutine, so stopping it skips that run's check
        // and restarts the timing from zero.
        StopAllCoroutines();
        StartCoroutine(UpdateConversationIEnumerator());
    }

    private void CheckForNewConversation()
    {
        conversationCooldown--;
        if (activeConversation == null) // No active conversation
        {
            if (conversationCooldown <= 0) // We can begin another conversation
            {
                StartConversation();
            }
        }
        else // There is an active conversation
        {
            conversationProgress++; // Add more conversation time
        }
    }

    private IEnumerator UpdateConversationIEnumerator()
    {
        yield return new WaitForSeconds(1);

        UpdateConversation();

        yield return new WaitForSeconds(3);

        CheckForNewConversation();

        StartCoroutine(UpdateConversationIEnumerator());
    }

}
