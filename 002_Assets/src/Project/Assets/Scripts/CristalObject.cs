/*
 * Times a building's mana production against UserManager's command time and shows a mana balloon
 * once production ends. StartProduce completes immediately or schedules StartProduceSchedule for
 * the seconds left, RestartProduce rebuilds that wait after the app resumes, and
 * AccelProduceComplete cancels the wait and completes after the build process delay. The build
 * state is held by the sibling BaseBuildObject. GameStateManager's icon events hide the balloon,
 * and the view event brings it back only if production is complete.
 */
using UnityEngine;
using System.Collections;

public class CristalObject : MonoBehaviour {
	/// <summary>
	/// Start and end of production in command-time units; the gap between them is waited on as
	/// seconds.
	/// </summary>
	private long m_lStartProduceTime;
	private long m_lEndProduceTime;
	
	private GameObject m_objManaUI;

	private bool m_bCheckExitMoveMode;

	void Awake()
	{
		m_bCheckExitMoveMode = false;

		AddManaUI();
		
		// Created up front so it can be toggled later, but hidden until production completes.
		HideManaUI();
	}
	
	// Use this for initialization
	void Start () 
	{
		GameStateManager.instance.OnHideIconEvent += OnHideIconEvent;
		GameStateManager.instance.OnViewIconEvent += OnViewIconEvent;
	}
	
	public void ClearIconEvent()
	{
		GameStateManager.instance.OnHideIconEvent -= OnHideIconEvent;
		GameStateManager.instance.OnViewIconEvent -= OnViewIconEvent;
	}
	
	void OnHideIconEvent()
	{
		// Set so only a view event following a hide reconsiders showing the balloon.
		m_bCheckExitMoveMode = true;
		
		if(m_objManaUI && m_objManaUI.activeSelf)
		{
			m_objManaUI.SetActive(false);	
		}
	}
	
	void OnViewIconEvent()
	{
		if(m_bCheckExitMoveMode)
		{
			NormalGameManager.BUILD_STATE eState = gameObject.GetComponent<BaseBuildObject>().GetBuildState();
			if(eState == NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE)
			{
				m_objManaUI.SetActive(true);
			}
			
			m_bCheckExitMoveMode = false;
		}
	}

	void ViewManaUI()
	{
		m_objManaUI.SetActive(true);
	}
	
	void HideManaUI()
	{		
		m_objManaUI.SetActive(false);
	}
	
	void AddManaUI()
	{
		Vector3 vPos = transform.position;
		vPos.y = vPos.y + 0.5f;
		// Places the balloon half a unit above the building, parented so it follows the building.
		m_objManaUI = Instantiate(BuildResourceManager.instance.r_Balloon_Default, vPos, Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objManaUI.transform.parent = transform;
		
		Transform[] objList = m_objManaUI.GetComponentsInChildren<Transform>();
		foreach(Transform obj in objList)
		{
			if(obj.name == "_icon")
			{
				// Puts a mana icon into the _icon child, keeping the prefab's local position,
				// rotation and scale after reparenting.
				GameObject preOldObject = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Mana") as GameObject;
				GameObject preResultObject = (GameObject)(Instantiate(preOldObject, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)));
				
				preResultObject.transform.parent = obj.gameObject.transform;
				preResultObject.transform.localPosition = preOldObject.gameObject.transform.localPosition;
				preResultObject.transform.localRotation = preOldObject.gameObject.transform.localRotation;
				preResultObject.transform.localScale = preOldObject.gameObject.transform.localScale;
			}
			else if(obj.name == "_number")
			{
				obj.gameObject.SetActive(false);
			}
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			RestartProduce();
		}
	}
	
	public long GetPassTime()
	{
		return UserManager.instance.GetCommandTime() - m_lStartProduceTime;
	}
	
	public long GetTotalTime()
	{
		return m_lEndProduceTime - m_lStartProduceTime;
	}
	
	public NormalGameManager.BUILD_STATE StartProduce(long lStartProduceTime, long lEndProduceTime)
	{
		m_lStartProduceTime = lStartProduceTime;
		m_lEndProduceTime = lEndProduceTime;
		
		NormalGameManager.BUILD_STATE eResultState;
		
		long lTotalTime = lEndProduceTime - lStartProduceTime;
		// Example: start 0, end 300, command time 120 gives total 300 and left 180, so PRODUCING
		// with a 180-second wait; at command time 320 left is -20 and production completes at
		// once.
		long lLeftTime = lTotalTime - (UserManager.instance.GetCommandTime() - m_lStartProduceTime);
		
		if(lLeftTime <= 0)
		{
			eResultState = NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE;
			
			ViewManaUI();
		}
		else
		{
			eResultState = NormalGameManager.BUILD_STATE.PRODUCING;
			
			// Named start lets StopCoroutine("StartProduceSchedule") cancel it; the caller is
			// expected to store the returned state.
			StartCoroutine("StartProduceSchedule", lLeftTime);
		}
		
		return eResultState;
	}
	
	IEnumerator StartProduceSchedule(long lLeftTime)
	{
		yield return new WaitForSeconds(lLeftTime);
		
		if(ProgressManager.instance.GetBuildStage_Info_Bar_Flag())
		{
			ProgressManager.instance.Delete_Info_Stage();	
		}
		
		ViewManaUI();
		
		gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
	}
	
	IEnumerator AccelProduceSchedule(float fDelayTime)
	{
		yield return new WaitForSeconds(fDelayTime);
		
		m_objManaUI.SetActive(true);
		
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(false);
		
		gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
	}
	
	public void AccelProduceComplete()
	{
		StopCoroutine("StartProduceSchedule");
		
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(true);
		
		StartCoroutine(AccelProduceSchedule(NormalGameManager.instance.GetBuildProcessTime()));
	}
	
	void RestartProduce()
	{
		// Only a building still producing needs its timer rebuilt, since time kept passing while
		// the app was paused.
		if(gameObject.GetComponent<BaseBuildObject>().GetBuildState() != NormalGameManager.BUILD_STATE.PRODUCING)
		{
			return;
		}
		
		StopCoroutine("StartProduceSchedule");
		
		long lTotalTime = m_lEndProduceTime - m_lStartProduceTime;
		long lLeftTime = lTotalTime - (UserManager.instance.GetCommandTime() - m_lStartProduceTime);
		
		if(lLeftTime <= 0)
		{
			gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
			
			ViewManaUI();
		}
		else
		{
			gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCING);
			StartCoroutine("StartProduceSchedule", lLeftTime);
		}
	}
	
	public void Harvest()
	{
		HideManaUI();
		
		// The building stays marked busy for the build process delay; quests refresh afterwards
		// only in the NORMAL game state.
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(true);
		StartCoroutine(HarvestSchedule());
	}
	
	IEnumerator HarvestSchedule()
	{
		yield return new WaitForSeconds(NormalGameManager.instance.GetBuildProcessTime());
		
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(false);
		
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
		{
			Game_Ui_Controller.instance.RefreshQuest();
		}
	}
}
