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
				DRATADEXHub2Manager.instance.ShowMoreGames();
			}
		}
	}
}
