/*
 * Hands out prefabs for buildings and crops. Building prefabs are loaded on demand by the file
 * name in the build table and cached by static id. They come from Resources or from the "build"
 * asset bundle, depending on the CDN switch. Crop prefabs for world, balloon and card display are
 * loaded in bulk in Awake and picked by a one-based image index. The inspector-assigned fields
 * hold cursors, grids, build-step models and other shared objects, and a lazily created singleton
 * exposes it all.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class BuildResourceManager : MonoBehaviour
{
	//==================================================================================================================
	// Attribute
	//==================================================================================================================
	public enum CROP_STEP
	{
		GROW_0,			// 파종 중 
		GROW_1,			// 파종 
		GROW_2,			// 수확 준비중 
		GROW_3,			// 수확 중 
	};
	
	 
	public GameObject m_objWorldBuild;
	public GameObject m_objNotReceiveServerInfo;
	public GameObject r_Corsor_Col;
	public GameObject r_Corsor_11;
	public GameObject r_Corsor_22;
	public GameObject r_Corsor_33;
	public GameObject r_Grid_11;
	public GameObject r_Grid_22;
	public GameObject r_Grid_33;
	public GameObject r_BuildStep1_22;
	public GameObject r_BuildStep2_22;
	/// <summary>
	/// Shared models for the first three growth steps; only GROW_3 uses a per-crop prefab.
	/// </summary>
	public Object r_Crop0;
	public Object r_Crop1;
	public Object r_Crop2;
	public GameObject r_Balloon_Default;
	public GameObject r_Balloon_Default_ZZZ;
	public GameObject r_Farm_Finish;
	public GameObject r_Building_Box;
	public GameObject r_Move_Box;
	public GameObject r_objAniBrake;
	public GameObject r_BaseObject;
	
	
	private Object[] r_objCropResourceArray;
	private Object[] r_objCropUIResourceArray;
	private Object[] r_objCropCardUIResourceArray;
	
	private float m_fBuildScale;
	/// <summary>
	/// Cache of build prefabs by static id; only successful loads are stored.
	/// </summary>
	private Dictionary<int, GameObject> m_BuildImageResourceMap = new Dictionary<int,GameObject>();

	
	//==================================================================================================================	
	// Singletone
	//==================================================================================================================
	private static BuildResourceManager s_Instance = null;
	public static BuildResourceManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BuildResourceManager)) as BuildResourceManager;
				
				if (s_Instance == null)
				{
					GameObject go = new GameObject("BuildResourceManager");
					s_Instance = go.AddComponent(typeof(BuildResourceManager)) as BuildResourceManager;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
	{ 
		// The crop getters read these arrays, so they must run after Awake; an image index maps to
		// element index-1.
		r_objCropResourceArray = Resources.LoadAll("Prefab/Crop", typeof(GameObject));
		r_objCropUIResourceArray = Resources.LoadAll("Prefab/UI_Card_(Balloon)/(balloon)_Card_Crop", typeof(GameObject));
		r_objCropCardUIResourceArray = Resources.LoadAll("Prefab/UI_Card_(Balloon)/Card_Crop", typeof(GameObject));
	}
	
	//==================================================================================================================	
	// Get Resource
	//==================================================================================================================	
	public GameObject GetBuildResourceDynamic(int iBuildStaticId)
	{
		// A cached id returns at once, skipping both the table lookup and the load.
		if(m_BuildImageResourceMap.ContainsKey(iBuildStaticId))
		{
			return m_BuildImageResourceMap[iBuildStaticId];
		}
		
		string szFileName = TableManager.instance.GetBuildTableOnStaticId(iBuildStaticId).szFileName;
			
		GameObject gameObjct;
		if(SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF)
		{
			gameObjct= Resources.Load("AssetBundle/build/"+szFileName) as GameObject;
		}
		else
		{
			gameObjct = AssetManager.instance.GetAssetBundle("build").Load(szFileName, typeof(GameObject)) as GameObject;
		}
		
		// The fallback is not cached, so a missing prefab is looked up again on every call.
		if(!gameObjct) // 없을 땐 표준 리소스 
		{
  			return GlobalResourceManager.instance.r_StandardScaleImage;
		}
		
  		m_BuildImageResourceMap.Add(iBuildStaticId, gameObjct);
		
		return gameObjct;
	}
	
	public Object GetCropResource(int iCropImageIndex, CROP_STEP eGrowStep)
	{
		// Indexes are one-based: with 5 loaded prefabs, 1 to 5 pass and map to elements 0 to 4,
		// while 6 falls back to the first element.
		if(iCropImageIndex > r_objCropResourceArray.Length) 
		{
			return r_objCropResourceArray[0]; // 표준 리소스
		}
		
		Object objCropResource;
		switch(eGrowStep)
		{
		case CROP_STEP.GROW_0: objCropResource = instance.r_Crop0; break;
		case CROP_STEP.GROW_1: objCropResource = instance.r_Crop1; break;
		case CROP_STEP.GROW_2: objCropResource = instance.r_Crop2; break;
		// Only this last step varies per crop; index 3 returns element 2 of the crop array.
		case CROP_STEP.GROW_3: objCropResource = r_objCropResourceArray[iCropImageIndex -1]; break;
		default : objCropResource = instance.r_Crop0; break;
		}
		
		return objCropResource;
	}
	
	
	public Object GetCropUIResource(int iCropImageIndex)
	{
		// The same one-based rule, written as index-1 >= Length: with 4 prefabs, index 5 gives 4
		// >= 4 and falls back to the first element.
		if(iCropImageIndex-1 >= r_objCropUIResourceArray.Length) 
		{
			return r_objCropUIResourceArray[0]; // 표준 리소스
		}
		
		return r_objCropUIResourceArray[iCropImageIndex-1];
	}
	
	public Object GetCropCardUIResource(int iCropImageIndex)
	{
		// Card prefabs follow the same one-based range and first-element fallback.
		if(iCropImageIndex > r_objCropCardUIResourceArray.Length) 
		{
			return r_objCropCardUIResourceArray[0]; // 표준 리소스
		}
		
		return r_objCropCardUIResourceArray[iCropImageIndex-1];
	}	
	
}
