/*
 * Shows the more-games screen only while the ModuleManager flag is false, and sets the flag first
 * so repeated clicks are ignored.
 */
using UnityEngine;

public class MoreGame_Button : MonoBehaviour 
{
	public void OnClick()
	{
		if(ModuleManager.instance.GetMoreGameCheck() == false)
		{
			ModuleManager.instance.SetMoreGameCheck(true);
			
			if(ModuleManager.instance.GetMoreGameCheck() == true)
			{
				C2SHub2Manager.instance.ShowMoreGames();
			}
		}
	}
}
