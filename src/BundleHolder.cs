/*
 * Builds the bundle shop carousel. Each call destroys the old panels, spawns one panel per bundle
 * that is currently available and shows only the selected one. The first call picks a starting
 * panel from what the player owns and which events are running. Later calls step left or right by
 * the given modifier, wrapping around at the ends.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class BundleHolder : GameClass
{

    public List<IAPItem> iapList;
    public List<BundleIAP> bundleList;
    public RectTransform bundleHolder;

    /// <summary>
    /// Index into bundleList of the panel shown; kept between calls so each step starts from it.
    /// </summary>
    private int panelNumber;
    private bool panelCalculated = false;

    public void HideBundlePanels()
    {
        for (int i = 0; i < bundleList.Count; i++)
        {
            bundleList[i].gameObject.SetActive(false);
        }
    }

    public void CalculateBundlePanel()
    {
        // Later checks override earlier ones, so the seasonal event wins. For example, bundle 2
        // owned, bundle 3 not and no events gives 2, while an active seasonal event gives 4. The
        // bundle array needs at least three entries.
        panelNumber = 0;

        IAPItem[] bundles = GetIAPManager().bundleIAPs;      

        // 2nd bundle not yet unlocked, so start with 2nd bundle
        if(bundles[1].AlreadyUnlocked() == false)
        {
            panelNumber = 1;
        }

        // 3rd bundle not yet unlocked, so start with 3rd bundle
        if (bundles[2].AlreadyUnlocked() == false)
        {
            panelNumber = 2;
        }

        if (GetGameManager().CanPlayerPlayEvents() == true)
        {
            panelNumber = 3;
        }

        if (GetGameManager().IsSeasonalEventActive() == true)
        {
            panelNumber = 4;
        }

    }

    public void ShowBundlePanel(int modifier)
    {      
        for (int i = 0; i < bundleList.Count; i++)
        {
            Destroy(bundleList[i].gameObject);
        }

        iapList.Clear();
        bundleList.Clear();

        IAPItem[] bundles = GetIAPManager().bundleIAPs;

        // Collect available bundles
        for (int i = 0; i < bundles.Length; i++)
        {  
            // Weekly-event bundles appear only while events are playable and seasonal ones only
            // during a seasonal event; all others always appear.
            if(bundles[i].weeklyEvent)
            {
                if (GetGameManager().CanPlayerPlayEvents())
                {
                    iapList.Add(bundles[i]);
                }
            }
            else if (bundles[i].seasonal)
            {
                if (GetGameManager().IsSeasonalEventActive())
                {
                    iapList.Add(bundles[i]);
                }
            }
            else
            {
                iapList.Add(bundles[i]);
            }


        }

        // Spawn Panels
        for (int i = 0; i < iapList.Count; i++)
        {
            Transform newPanel = UnityEngine.Object.Instantiate(GetIAPManager().bundleIAPTemplate.transform);
            BundleIAP bundlePanel = newPanel.GetComponent<BundleIAP>();

            newPanel.SetParent(bundleHolder);
            newPanel.localPosition = new Vector3(0, 0, 0);
            newPanel.localScale = new Vector3(1, 1, 1);

            bundlePanel.iapItem = iapList[i];
            bundlePanel.UpdatePanel();
            bundleList.Add(bundlePanel);
        }

        if(panelCalculated == false)
        {
            CalculateBundlePanel();
            panelCalculated = true;
        }

        // Wraps one step past either end: with five panels, 4 plus 1 becomes 0 and 0 minus 1
        // becomes 4. A first calculated index beyond the list also resets to 0.
        panelNumber += modifier;
        if(panelNumber >= bundleList.Count)
        {
            panelNumber = 0;
        }
        else if(panelNumber < 0)
        {
            panelNumber = bundleList.Count - 1;
        }

        // Everything is hidden first so that only the selected panel stays active.
        HideBundlePanels();
        ShowBundlePanel();
        UpdatePanel();
    }

    void ShowBundlePanel()
    {
        bundleList[panelNumber].gameObject.SetActive(true);
        bundleList[panelNumber].ExpandPanel();
    }

    public void UpdatePanel()
    {
        for(int i = 0; i < bundleList.Count; i++)
        {
            bundleList[i].UpdatePanel();
        }
    }

}
