/*
 * Starts production on a building the caller picked earlier. SelectBuildObject stores the target.
 * StartFarmSeeding or StartArmySeeding then looks up the table row by static id, starts seeding on
 * the building's farm or army component and plays its work animation. It then sends a
 * begin-produce packet for that building.
 */
using UnityEngine;


public class ProduceManager : MonoBehaviour {

	static ProduceManager s_Instance = null;
	public static ProduceManager instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(ProduceManager)) as ProduceManager;
				if( s_Instance == null )
				{
					GameObject sTopObject = new GameObject("ProduceManager");
					s_Instance = sTopObject.AddComponent(typeof(ProduceManager)) as ProduceManager;
				}
			}
			
			return s_Instance;
		}
	}
	
	GameObject m_objSelectBuild;
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	/// <summary>
	/// Must run before either Start method, since both act on m_objSelectBuild.
	/// </summary>
	public void SelectBuildObject(GameObject objSelect)
	{
		m_objSelectBuild = objSelect;	
	}
	public void StartFarmSeeding(int iStaticCropId)
	{
		GrainTable sGrainData = TableManager.instance.GetGrainTableOnStaticId(iStaticCropId);
		m_objSelectBuild.GetComponent<FarmObject>().StartSeeding(sGrainData);
		m_objSelectBuild.GetComponent<BaseBuildObject>().Playing_Wark();
		
		BeginProducePacket.instance.BeginProducePacketSendMessage(m_objSelectBuild, sGrainData.iID, sGrainData.iProduceTime, true);
	} 
	public void StartArmySeeding(int iStaticArmyId, int iMakeCount)
	{
		UnitTable sArmyData = TableManager.instance.GetUnitTableOnStaticId(iStaticArmyId, null);
		
		m_objSelectBuild.GetComponent<ArmyObject>().StartSeeding(sArmyData);
		m_objSelectBuild.GetComponent<BaseBuildObject>().Playing_Wark();
		
		// The packet carries the total time for the batch: a produce time of 30 with iMakeCount 4
		// sends 120. The farm path sends a single crop's time.
		BeginProducePacket.instance.BeginProducePacketSendMessage(m_objSelectBuild, sArmyData.iID, sArmyData.iProduceTime*iMakeCount, true);
	}
}
