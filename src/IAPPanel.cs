using UnityEngine;
using UnityEngine.UI;

public class IAPPanel : GameClass
{
    public IAPItem iapItem;
    public Button mtxButton;
    public Text mtxPrice;

    public virtual void UpdatePanel()
    {
    }

    public void ExpandPanel()
    {
    }
}
