/*
 * Cancels the hero selection for the current upgrade type, unless the effect start flag is set.
 */
using UnityEngine;

public class UpGrade_Unit_Back : MonoBehaviour {	
	private void OnClick()
	{
		if(!UnitUpgradeManager.instance.Get_Effect_Start_Flag())
		{
			UnitUpgradeManager.instance.Select_Hero_Cancel(UnitUpgradeManager.instance.Get_Upgrade_Type());
		}
	}
}
