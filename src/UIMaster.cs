/*
 * Base panel class: shows or hides mainPanel; subclasses may override hiding and the empty
 * UpdatePanel.
 */
using UnityEngine;

public class UIMaster : GameClass
{
    public Transform mainPanel;

    public void ShowMainPanel()
    {
        mainPanel.gameObject.SetActive(true);
    }

    public virtual void HideMainPanel()
    {
        mainPanel.gameObject.SetActive(false);
    }

    public virtual void UpdatePanel()
    {
    }
}
