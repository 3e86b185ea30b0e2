/*
 * Runs the gem store screen. UpdatePanel refreshes each IAP panel, the bundle holder and the gem
 * label, and ReturnToGame chooses which screen to show on leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class MTXUI : UIMaster
{
    public Expandable expandable;

    public IAPPanel[] iapPanels;
    public BundleHolder bundleHolder;
    public Text gemAmount;

    public void ReturnToGame()
    {
        // In the main location, the perk screen opens only when the first active enemy has a
        // TowerEntity; every other case returns to the core screen.
        if (IsMainLocation())
        {
            if (GetEntityManager().GetFirstActiveEnemy().GetComponent<TowerEntity>() != null)
            {
                GetUIManager().ShowPerkUI();
            }
            else
            {
                GetUIManager().ShowCoreUI();
            }
        }
        else
        {
            GetUIManager().ShowCoreUI();
        }
    }

    public void ShowBundlePanel(int modifier)
    {
        bundleHolder.ShowBundlePanel(modifier);
    }

    public override void UpdatePanel()
    {
        for (int i = 0; i < iapPanels.Length; i++)
        {
            iapPanels[i].UpdatePanel();
        }

        bundleHolder.UpdatePanel();

        // "N0" adds group separators and drops decimals, so 12345 shows as "12,345" under an
        // English culture.
        gemAmount.text = GetGameManager().GetGems().ToString("N0");
    }
}
