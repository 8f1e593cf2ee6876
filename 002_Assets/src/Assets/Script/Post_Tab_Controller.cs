/*
 * Switches the mailbox between the present and message tabs. A click clears the current scroll,
 * resets the post scroll, records the tab in the mail manager, builds the matching scroll frame
 * and sets the post-view state. It then walks the post frame, if one exists, to colour the active
 * tab title, toggle the claim-all buttons and localize their label.
 */
using UnityEngine;
using System.Collections.Generic;

public class Post_Tab_Controller : MonoBehaviour
{
	public MailManager.POST_TAB m_Post_Tab;
	
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		// Old cards are destroyed before the new tab's frame is created.
		Total_Scroll_Manager.instance.Destroy_Card();
		
		Game_Ui_Controller.instance.Reset_Post_Scroll();
		
		MailManager.instance.SetPostTab(m_Post_Tab);
		
		if(m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
		{
			Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
		}
		else
		{
			Total_Scroll_Manager.instance.Create_Post_Scroll_Frame();	
		}
		
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_POST);
		
		GameObject PostFrame = MailManager.instance.GetPostFrame();
		
		if( PostFrame != null )
		{
			// Highlight colour for the selected tab title; the other title is set back to white.
			Color YellowColor = new Color(0.54f, 0.89f, 0f, 1f);
			
			// Includes inactive children, because an earlier tab may have hidden the claim-all
			// buttons.
			Transform[] _gameObject = PostFrame.GetComponentsInChildren<Transform>(true);
			foreach(Transform child in _gameObject)
			{
				if( child.name == "_Title1" )
				{
					if(m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
					{
						child.GetComponent<UILabel>().color = YellowColor;
					}
					else
					{
						child.GetComponent<UILabel>().color = Color.white;
					}
				}
				
				if( child.name == "_Title2" )
				{
					if(m_Post_Tab == MailManager.POST_TAB.POST_MESSAGE)
					{
						child.GetComponent<UILabel>().color = YellowColor;
					}
					else
					{
						child.GetComponent<UILabel>().color = Color.white;
					}
				}
				
				
				// On the present tab, bt_get_all is shown when present mail exists and
				// bt_get_all_off when the list is empty; on the message tab both are hidden.
				if( child.name == "bt_get_all" )
				{
					if(m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
					{
						
						List<MailManager.MailDto> Mail_ = MailManager.instance.GetPresentMailList();
						
						if( Mail_.Count > 0 )
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
				
				
				if( child.name == "bt_get_all_off" )
				{
					if(m_Post_Tab == MailManager.POST_TAB.POST_PRESENT)
					{
						
						List<MailManager.MailDto> Mail_ = MailManager.instance.GetPresentMailList();
						
						if( Mail_.Count > 0 )
						{
							child.gameObject.SetActive(false);
						}
						else
						{
							child.gameObject.SetActive(true);
						}
					}
					else
					{
						child.gameObject.SetActive(false);
					}
				}
				
				
				
				if( child.name == "_get_all" )
				{
					LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_BUTTON_ALL_GET, new object[0]);
				}
				
			}
			
		}
		
	}
}
