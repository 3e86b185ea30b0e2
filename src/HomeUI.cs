/*
 * Pages home research two per page; each panel update refreshes both research buttons and then
 * re-initialises them for the current page.
 */
using UnityEngine;

public class HomeUI : UITab {

	public ResearchButton researchButton1;
	public ResearchButton researchButton2;

	public override int GetMaxPageNumber(){
		return GetResearchManager ().GetHomeResearchNumber ()/2;
	}

	public override void SetButtons() {
		researchButton1.Initialize (pageNumber * 2, true);
		researchButton2.Initialize (pageNumber * 2 + 1, true);
	}

	public override void UpdatePanel (){
		researchButton1.UpdateButton ();
		researchButton2.UpdateButton ();
		SetButtons ();
	}
}
