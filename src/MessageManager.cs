/*
 * Queues text messages and shows them one at a time through a coroutine that ticks every 0.1
 * seconds. Each message stays up for about 3 seconds, then about a 1-second cooldown follows
 * before the next one. RequestNewMessage only appends to the queue, so callers can post several
 * lines in a row and they appear in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MessageManager : GameClass
{
    public float messageLength;
    public float coolDownLength;
    public List<string> messages = new List<string>();
    bool messageShown;
    const float delay = 0.1f;
    /// <summary>
    /// Hides the current message immediately and drops every pending one, including the one on
    /// screen.
    /// </summary>
    public void Reset()
    {
        GetUIManager().coreUI.HideMessageImmediate();
        messageShown = false;
        messageLength = 0;
        coolDownLength = 0;
        messages.Clear();
    }
    public void RequestNewMessage(string newMessage)
    {
        messages.Add(newMessage);
    }
    public void Initialize()
    {
        StartCoroutine(MessageIEnumerator());
    }
    public void ShowMessage()
    {
        if (messages.Count > 0)
        {
            GetUIManager().coreUI.ShowMessage(messages[0]);
        }
    }
    public void HideMessage()
    {
        GetUIManager().coreUI.HideMessage();
    }


    /// <summary>
    /// When the cooldown has run out and the queue is not empty, the head message is shown with a
    /// length of 3 and a cooldown of 1. Each tick takes 0.1 off the length; when it reaches zero
    /// the message is hidden and removed. Only once the length is negative does the cooldown start
    /// counting down, which gives the gap between messages.
    /// </summary>
    IEnumerator MessageIEnumerator()
    {

        if (coolDownLength <= 0)
        {
            if (messages.Count > 0)
            {
                messageShown = true;
                messageLength = 3;
                coolDownLength = 1;
                ShowMessage();
            }
        }
        yield return new WaitForSeconds(delay);
        if (messageLength >= 0)
        {
            messageLength -= delay;
            if (messageLength<=0)
            {
                if (messageShown)
                {
                    messageShown = false;
                    HideMessage();
                    if (messages.Count > 0)
                    {
                        // The head is removed only after it has been shown, so messages added
                        // meanwhile wait their turn.
                        messages.RemoveAt(0);
                    }
                }
            }
        }
        else if (coolDownLength >= 0)
        {
            coolDownLength-=delay;
        }

        
        StartCoroutine(MessageIEnumerator());
    }
}
