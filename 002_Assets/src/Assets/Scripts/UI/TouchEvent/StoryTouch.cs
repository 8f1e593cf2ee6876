/*
 * Closes the story overlay and its frame, removes the current popup card, and opens the main-quest
 * start popup.
 */
using UnityEngine;

public class StoryTouch : MonoBehaviour 
{
	public GameObject StoryAlphaTouchButton;
	public GameObject StoryFrame;
	
	private void OnClick()
	{
		int storytemp = Popup_UI_Controller.instance.GetStaticNumber();
		
		if(storytemp != 1)
		{
			StoryAlphaTouchButton.gameObject.SetActiveRecursively(false);
			StoryFrame.gameObject.SetActiveRecursively(false);
			
			Ui_Link.instance.Destroy_Popup_Card();
		}
		else
		{
			StoryAlphaTouchButton.gameObject.SetActiveRecursively(false);
			StoryFrame.gameObject.SetActiveRecursively(false);
			
			Ui_Link.instance.Destroy_Popup_Card();
		}
        // Both branches do the same work, so the start popup always opens with the static number
        // read at the top.
        Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START, storytemp);
	}

	
}
