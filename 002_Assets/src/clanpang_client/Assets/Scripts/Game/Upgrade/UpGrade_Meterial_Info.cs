/*
 * Holds one upgrade material record, filled by Setting_Meterial_Info with the material type as an
 * integer, the object's unique id and a count.
 */
using UnityEngine;

public class UpGrade_Meterial_Info : MonoBehaviour {
	UnitUpgradeManager.MaterialDto	m_Material_Info;
	
	private void OnClick()
	{
		
	}
	
	void Setting_Meterial_Info(UnitUpgradeManager.MATERIAL_TYPE material_type, long UniqueID, int ObjCount)
	{
		m_Material_Info.iMaterialType 		= (int)material_type;
		m_Material_Info.iMaterialObjId 		= UniqueID;
		m_Material_Info.iMaterialObjNumber 	= ObjCount;
	}
}
