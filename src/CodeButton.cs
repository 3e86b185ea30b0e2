/*
 * Represents one symbol wheel in the code entry. It keeps an index into CodeUI's symbol list,
 * steps it up or down with wrap-around, and shows the matching symbol.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodeButton : GameClass 
{
	public Text codeNumberText;
    int codeNumber = 0;

	public void UpdateButton()
	{
		codeNumberText.text = GetUIManager ().coreUI.codeUI.GetCodeNumber(codeNumber);
	}

    public int GetCodeNumber()
    {
        return codeNumber;
    }

	public void PressUpButton()
	{
		// Up steps to the previous index, and CodeUI wraps -1 to the last symbol.
		codeNumber = GetUIManager ().coreUI.codeUI.UpdateCodeNumber (codeNumber - 1);
		UpdateButton ();
	}

	public void PressDownButton()
	{
		codeNumber = GetUIManager ().coreUI.codeUI.UpdateCodeNumber (codeNumber + 1);
		UpdateButton ();
	}
}
