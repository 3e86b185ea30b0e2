using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One offer of the store: its buy button with the store's price, and a view button that shows what
/// the offer holds.
/// </summary>
public class IAPPanel : GameClass
{
    public IAPItem iapItem;
    public Button mtxButton;
    public Text mtxPrice;
    public Expandable expandable;

    /// <summary>
    /// The price shows only while the store is open; an owned one-time offer shows "Owned" and can't
    /// be bought again.
    /// </summary>
    public virtual void UpdatePanel()
    {
        if (GetIAPManager().IsStoreOpen())
        {
            mtxButton.interactable = true;
            mtxPrice.text = GetIAPManager().GetPrice(iapItem.inAppid);
        }
        else
        {
            mtxButton.interactable = false;
            mtxPrice.text = "Buy";
        }

        if (iapItem.AlreadyUnlocked())
        {
            mtxPrice.text = "Owned";
            mtxButton.interactable = false;
        }
    }

    /// <summary>
    /// Grows the panel from half size, as the UI manager opens its panels.
    /// </summary>
    public void ExpandPanel()
    {
        expandable.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        expandable.Expand();
    }

    public void PressBuyButton()
    {
        GetIAPManager().BuyProductID(iapItem.inAppid);
    }

    public void PressViewButton()
    {
        GetUIManager().ShowNotification(NotificationType.ViewIAP, iapItem.GetIAPItem());
    }
}
