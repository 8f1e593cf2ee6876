/*
 * Holds the unit given to Set_Unit_Delete_Info, starting from an empty UnitDto.
 */
using UnityEngine;

public class Hero_Sell_Button : MonoBehaviour {
	private ArmyManager.UnitDto m_UnitInfo = new ArmyManager.UnitDto();
		
	void OnClick () {
	}
	public void Set_Unit_Delete_Info(ArmyManager.UnitDto UnitInfo){
		m_UnitInfo = UnitInfo;	
	}
}
