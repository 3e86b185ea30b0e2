/*
 * Gives an Image the good or evil panel sprite from the UI manager to match the game mode. It
 * reapplies the sprite on enable, and again whenever refreshGame is raised while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel : GameClass
{
    Image panel;
    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<Image>() != null)
        {
            panel = GetComponent<Image>();
        }
    }

    private void ChangePanel()
    {
        // Does nothing while the game manager or UI manager is missing.
        if (GetGameManager() != null)
        {
            if (InVillainMode())
            {
                if (GetUIManager() != null)
                {
                    panel.sprite = GetUIManager().GetEvilPanel();
                }
            }
            else
            {
                if (GetUIManager() != null)
                {
                    panel.sprite = GetUIManager().GetGoodPanel();
                }
            }
        }
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start, so the Image is fetched here as well, which lets
        // ChangePanel below have it on the first enable.
        if (panel == null)
        {
            if (GetComponent<Image>() != null)
            {
                panel = GetComponent<Image>();
            }
        }

        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.refreshGame += ChangePanel;
        }

        ChangePanel();
    }

    void OnDisable()
    {
        GameManager.gameManager.refreshGame -= ChangePanel;
    }
}
