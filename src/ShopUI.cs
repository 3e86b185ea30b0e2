/*
 * Drives the shop tab's two slots and a countdown to the next refresh: the first slot shows the
 * non-potion reward of the day, the second the potion.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : UITab
{
  public ShopButton shopButton1;
  public ShopButton shopButton2;
  public Text timeToNextRefresh;

  public override void UpdateTime()
  {
    timeToNextRefresh.text = GetGameManager().ConvertIntToTime(GetGameManager().GetTimeToNextRefresh(), 30, false);
  }

  public override void SetButtons()
  {
    shopButton1.Initialize(false);
    shopButton2.Initialize(true);
  }

  public override void UpdatePanel()
  {
    shopButton1.UpdateButton();
    shopButton2.UpdateButton();
  }
}
