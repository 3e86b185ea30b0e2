using UnityEngine;

/// <summary>
/// Shows active items four to a page through four item buttons. Panel updates toggle the
/// empty-state text when no items are active and refresh the side labels, while SetButtons rebinds
/// the buttons to the current page.
/// </summary>
public class ItemUI : UITab {

	public ItemButton itemButton1;
	public ItemButton itemButton2;
	public ItemButton itemButton3;
	public ItemButton itemButton4;
	public Transform emptyText;

	public override int GetMaxPageNumber(){
		// Four items per page; 9 active items give a last page index of 2, and 8 give 1.
		return (GetItemManager ().GetAcitveItemNumber () - 1) / 4;
	}

	public override void SetButtons(){
		itemButton1.Initialize (pageNumber * 4);
		itemButton2.Initialize (pageNumber * 4 + 1);
		itemButton3.Initialize (pageNumber * 4 + 2);
		itemButton4.Initialize (pageNumber * 4 + 3);
	}
		
	public override void UpdatePanel (){

		if (GetItemManager ().GetAcitveItemNumber () > 0) {
			emptyText.gameObject.SetActive (false);
		} else {
			emptyText.gameObject.SetActive (true);
		}
			
		itemButton1.UpdateButton ();
		itemButton2.UpdateButton ();
		itemButton3.UpdateButton ();
		itemButton4.UpdateButton ();
	}
}
