/*
 * Handles a click that flips ArmyManager's unit sort flag, shows or hides children named "color",
 * saves a value under MAKEUNIT_SORT and rebuilds the soldier list for the open building.
 */
using UnityEngine;

public class UnitSorting : MonoBehaviour {

	private bool m_BuildSort;

	void OnClick ()
	{
		Transform[] all = gameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in all)
		{
			if(child.name == "color")
			{
				// "color" is shown when the flag is still false, so it matches the value the flag
				// takes below.
				if(ArmyManager.instance.GetUnitSortFlag() == false)
				{
					child.gameObject.SetActive(true);
				}
				else 
				{
					child.gameObject.SetActive(false);
				}
			}
		}

		// MAKEUNIT_SORT stores the flag's value before the flip.
		if(ArmyManager.instance.GetUnitSortFlag() == true)
		{
            PlayerPrefs.SetInt("MAKEUNIT_SORT", 1);
		}
		else 
		{
            PlayerPrefs.SetInt("MAKEUNIT_SORT", 0);
		}
        int idx = ArmyManager.instance.Get_Open_Unit_Building();
		// The scroll is rebuilt with the new sort value before the flag itself changes, so both
		// steps use the same value.
		if(ArmyManager.instance.GetUnitSortFlag() == false)
		{
            Total_Scroll_Manager.instance.Create_Make_Soldier_Scroll_Frame(idx, true);
			ArmyManager.instance.SetUnitSortFlag(true);
		}
		else
		{
            Total_Scroll_Manager.instance.Create_Make_Soldier_Scroll_Frame(idx, false);
			ArmyManager.instance.SetUnitSortFlag(false);
		}
	}
}
