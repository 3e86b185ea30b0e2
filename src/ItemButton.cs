using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds one item to a card. SetUpButton fills in the icon, name, description, rarity and quantity,
/// hides the whole card when there is no item, and hides the action button for passives. Pressing
/// opens an information notification only when the item is owned on the current side.
/// </summary>
public class ItemButton : GameClass {

	public Item activeItem;
	public Image spellIcon;
	public Text itemName;
	public Text itemDesc;
	public Text itemRarity;
	public Text itemActiveText;
	public Text itemQuantity;

	public Button itemButton;
	public void PressButton(){
		if (activeItem.IsOwned (InVillainMode ())) {
			GetUIManager ().ShowNotification (NotificationType.ItemInformation, activeItem);
		}
	}

	public void UpdateButton(){

		if (activeItem != null) {
			// affectsBoth takes precedence over the mode, so a shared item reads "Both" on either
			// side.
			if (activeItem.affectsBoth) {
				itemActiveText.text = "Both";
			} else if (InVillainMode ()) {
				itemActiveText.text = "Evil";
			} else {
				itemActiveText.text = "Good";
			}
		} 
	}

	public void Initialize(int number){
		activeItem = GetItemManager ().GetItemByOrder (number);
		SetUpButton ();
	}

	public void InitaliseWithItem(Item newActiveItem){
		activeItem = newActiveItem;
		SetUpButton ();
	}

	public void SetUpButton(){
		
		if (activeItem != null) {
			if (itemButton != null) {
				if (activeItem.itemType == ItemType.Passive) {
					itemButton.gameObject.SetActive (false);
				} else {
					itemButton.gameObject.SetActive (true);
				}
			}
			
			spellIcon.sprite = activeItem.itemIcon;
			itemName.text = activeItem.itemName;
			itemDesc.text = activeItem.GetDesc ();
			itemRarity.text = activeItem.GetRarityText ();


			if (itemQuantity != null) {
				if (activeItem.itemType == ItemType.Consumable) {
					// The count comes from the current mode's side; three evil potions in villain
					// mode show "x3".
					itemQuantity.text = "<size=30>x</size>" + activeItem.GetItemQuantity (InVillainMode ());
				} else {
					itemQuantity.text = "<size=35></size>";
				}
			}
			UpdateButton ();
			gameObject.SetActive (true);

		} else {
			gameObject.SetActive (false);
		}
	}
}
