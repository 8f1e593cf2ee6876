/*
 * Runs a building that trains army units. It keeps a production window as start and end command
 * times, waits out the remaining time in coroutines, and then replaces the idle balloon with a
 * ready balloon that shows the unit's face and count. The build state and busy flag live on the
 * sibling BaseBuildObject, which this component reads and sets. Icon visibility follows the
 * GameStateManager hide and view events subscribed in Start, and ClearIconEvent removes those
 * handlers. Harvest removes the ready balloon, adds the units to ArmyManager and brings back the
 * idle balloon after the build process delay.
 */
using UnityEngine;
using System.Collections;

public class ArmyObject : MonoBehaviour 
{
	long	m_lStartProduceTime = 0L;
	long	m_lEndProduceTime = 0L;
	/// <summary>
	/// Set by the hide event, so ViewAllIcon restores icons only after an earlier hide.
	/// </summary>
	bool	m_bCheckExitMoveMode = false;
	
	GameObject	m_objArmyUI = null;
	GameObject	m_objArmyReadyUIEx = null;
	
	/// <summary>
	/// The unit being produced, set by StartSeeding or LoadProduce; FirstCreateArmyReadyUIEx and
	/// Harvest read it.
	/// </summary>
	UnitTable m_stUnitTableInfo;
	
	void Awake ()
	{
		m_bCheckExitMoveMode = false;
		
		// The idle balloon must exist first, because HideArmyUI uses it without a null check.
		MakeArmyIcon();
		HideArmyUI();
	}
	
	void Start () 
	{
		GameStateManager.instance.OnHideIconEvent+= OnHideIconEvent;
		GameStateManager.instance.OnViewIconEvent+= OnViewIconEvent;
	}
	/// <summary>
	/// Unsubscribes the handlers added in Start; until this runs, the singleton's events still hold
	/// references to this component.
	/// </summary>
	public void ClearIconEvent ()
	{
		GameStateManager.instance.OnHideIconEvent-= OnHideIconEvent;
        GameStateManager.instance.OnViewIconEvent-= OnViewIconEvent;
	}
	void MakeArmyIcon () 
	{
		Vector3 vPos = transform.position;
		vPos.y+= 0.5f;
		m_objArmyUI = Instantiate (BuildResourceManager.instance.r_Balloon_Default_ZZZ, vPos, Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		m_objArmyUI.transform.parent = transform;
	}
	
	void OnApplicationPause(bool pause)
 	{
		// Only on resume, re-derives the remaining production time from the command clock and
		// restarts the wait.
		if (pause == false)
		{
			RestartProduce ();
		}
	}
	void OnHideIconEvent ()
	{
		HideAllIcon ();
	}
    void OnViewIconEvent()
	{
		ViewAllIcon ();
	}
	void HideAllIcon ()
	{
		// The flag is set even when neither balloon was active.
		m_bCheckExitMoveMode = true;
		
		if (m_objArmyUI && m_objArmyUI.activeSelf == true) {
			m_objArmyUI.SetActive (false);
		}
		if (m_objArmyReadyUIEx && m_objArmyReadyUIEx.activeSelf == true) {
			m_objArmyReadyUIEx.SetActive (false);
		}
	}
	void ViewAllIcon ()
	{
		// Shows the ready balloon for PRODUCE_COMPLETE and the idle balloon for WAITING; other
		// states leave both hidden. The flag is cleared in every case.
		if (m_bCheckExitMoveMode == true) {
			switch (gameObject.GetComponent<BaseBuildObject> ().GetBuildState ()) {
			case NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE:
				if (m_objArmyReadyUIEx) {
					m_objArmyReadyUIEx.SetActive (true);
				}
				break;
			case NormalGameManager.BUILD_STATE.WAITING:
				if(m_objArmyUI)
					m_objArmyUI.SetActive (true);
				break;
			}
			m_bCheckExitMoveMode = false;
		}
	}
	public void ViewArmyUI ()
	{
        m_objArmyUI.SetActive(true);
    }
	public void HideArmyUI ()
	{
        m_objArmyUI.SetActive(false);
	}
	
	void FirstCreateArmyReadyUIEx ()
	{
		gameObject.GetComponent<BaseBuildObject>().Delete_Work_Effect();
		
		int iBuildStaticId = gameObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID;
		// Gets how many units one production yields for this building and unit, for the "*N"
		// label; m_stUnitTableInfo must already be set.
		int iAllowUnitNum = TableManager.instance.GetBuildTableOnStaticId_AllowUnitNum (iBuildStaticId, gameObject.GetComponent<ArmyObject>().GetUnitTable().iID);
		
		Vector3 vPos = transform.position;
		vPos.y+= 0.5f;
		m_objArmyReadyUIEx = Instantiate (BuildResourceManager.instance.r_Balloon_Default, vPos, Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		m_objArmyReadyUIEx.transform.parent = transform;
		
		// Includes inactive children, so the _number label can be found and switched on.
		Transform[] pObjects = m_objArmyReadyUIEx.GetComponentsInChildren<Transform>(true);
		foreach (Transform o in pObjects) {
			if (o.name == "_icon") {
				GameObject objArmy = Resources.Load ("Prefab/UI_Card_(Balloon)/Card_Army/9999_who_face") as GameObject;
				GameObject obj = Instantiate (objArmy, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
				obj.transform.parent = o.gameObject.transform;
				obj.transform.localPosition = objArmy.gameObject.transform.localPosition;
				obj.transform.localRotation = objArmy.gameObject.transform.localRotation;
				obj.transform.localScale	= objArmy.gameObject.transform.localScale;
			}
			
			if(o.name == "face")
			{
				ArmyManager.instance.HeroFace_Setting( m_stUnitTableInfo, o.gameObject, false);
			}
			
			if (o.name == "_number") {
				// A count of 3 shows "*3"; 1 or less shows an empty label.
				if( iAllowUnitNum > 1 ){
					o.GetComponent<UILabel>().text = "*"+iAllowUnitNum.ToString();
				}
				else{
					o.GetComponent<UILabel>().text = "";
				}
				o.gameObject.SetActive (true);
			}
		}
	}
	public void DestroyArmyReadyUIEx ()
	{
		if (m_objArmyReadyUIEx) {
			Destroy (m_objArmyReadyUIEx);
		}
	}
	
	public long GetPassTime ()
	{
		return UserManager.instance.GetCommandTime() - m_lStartProduceTime;
	}
	
	public long GetTotalTime ()
	{
		return m_lEndProduceTime - m_lStartProduceTime;
	}
	public UnitTable GetUnitTable ()
	{
		return m_stUnitTableInfo;
	}
	public string GetUnitFileName ()
	{
		return m_stUnitTableInfo.szFileName;
	}
	
	/// <summary>
	/// Hides the idle balloon and marks the building busy with a wait progress bar; the coroutine
	/// clears the busy flag after the build process time.
	/// </summary>
	public void StartSeeding (UnitTable stUnitTable)
	{
		HideArmyUI ();
		
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState (true);
		ProgressManager.instance.Create_Stage_ProgressBar(gameObject, ProgressManager.Bar_Type.MAKE_ARMY_WAIT, stUnitTable.iID);
		
		m_stUnitTableInfo = stUnitTable;
		
		StartCoroutine (SeedingProduceSchedule());
	}
	IEnumerator SeedingProduceSchedule()
	{
		yield return new WaitForSeconds (NormalGameManager.instance.GetBuildProcessTime());
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState (false);
	}
	/// <summary>
	/// Clears any balloons, then returns StartProduce's state for the caller to store; neither
	/// method sets the build state itself.
	/// </summary>
	public NormalGameManager.BUILD_STATE LoadProduce (UnitTable stUnitTable, long lStartProduceTime, long lEndProduceTime)
	{
		m_stUnitTableInfo = stUnitTable;

		DestroyArmyReadyUIEx ();
		HideArmyUI ();
		
		NormalGameManager.BUILD_STATE eState = StartProduce (lStartProduceTime, lEndProduceTime);
		
		return eState;
	}
	public NormalGameManager.BUILD_STATE StartProduce (long lStartProduceTime, long lEndProduceTime)
	{
		m_lStartProduceTime = lStartProduceTime;
		m_lEndProduceTime = lEndProduceTime;
		
		NormalGameManager.BUILD_STATE eState;

		long lTotalTime = lEndProduceTime - lStartProduceTime;
		// Example: start 100, end 160, now 130 gives total 60 and left 60 - 30 = 30, so PRODUCING
		// with a 30 second wait; now 170 gives left -10, so it completes at once.
		long lLeftTime = lTotalTime - (UserManager.instance.GetCommandTime() - m_lStartProduceTime);		
		if (lLeftTime <= 0) {
			eState = NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE;
			FirstCreateArmyReadyUIEx();
		} else {
			eState = NormalGameManager.BUILD_STATE.PRODUCING;
			// Started by name so that AccelProduceComplete and RestartProduce can stop it with
			// StopCoroutine("StartProduceSchedule").
			StartCoroutine ("StartProduceSchedule", lLeftTime);
		}
		
		return eState;
	}
	IEnumerator StartProduceSchedule(long lLeftTime)
	{
		// The long is converted to float seconds.
		yield return new WaitForSeconds(lLeftTime);
		
		FirstCreateArmyReadyUIEx ();
		gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
	}
	IEnumerator AccelFirstCreateArmyReadyUIExSchdule(float fDelayTime)
	{
		yield return new WaitForSeconds (fDelayTime);
		
		FirstCreateArmyReadyUIEx ();
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(false);
		gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
	}
	/// <summary>
	/// Cancels the pending wait and completes after the build process delay, with the building
	/// marked busy until then.
	/// </summary>
	public void AccelProduceComplete ()
	{
		StopCoroutine ("StartProduceSchedule");
		gameObject.GetComponent<BaseBuildObject> ().SetDoProgressState (true);
		StartCoroutine (AccelFirstCreateArmyReadyUIExSchdule (NormalGameManager.instance.GetBuildProcessTime ()));
	}
	
	void RestartProduce () 
	{
		// Only production still in progress needs rescheduling.
		if (gameObject.GetComponent<BaseBuildObject>().GetBuildState() != NormalGameManager.BUILD_STATE.PRODUCING) return;
				
		StopCoroutine ("StartProduceSchedule");	
		
		long lTotalTime = m_lEndProduceTime - m_lStartProduceTime;
		long lLeftTime = lTotalTime - (UserManager.instance.GetCommandTime() - m_lStartProduceTime);
		if (lLeftTime <= 0) {
			gameObject.GetComponent<BaseBuildObject>().SetBuildState (NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
			FirstCreateArmyReadyUIEx ();
		} else {
			gameObject.GetComponent<BaseBuildObject>().SetBuildState (NormalGameManager.BUILD_STATE.PRODUCING);
			StartCoroutine ("StartProduceSchedule", lLeftTime);
		}
	}
	
	public void Harvest (int MakeCount)
	{
		// Removes the ready balloon before crediting MakeCount units of the stored unit type.
		DestroyArmyReadyUIEx ();
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState (true);
		
		ArmyManager.instance.AddArmyUnit (m_stUnitTableInfo.iID, MakeCount);
		
		StartCoroutine (HarvestSchedule());
	}
	IEnumerator HarvestSchedule ()
	{
		yield return new WaitForSeconds (NormalGameManager.instance.GetBuildProcessTime());
		
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState (false);
		ViewArmyUI ();	

		// The quest refresh runs only in the normal game state.
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL )
		{
			Game_Ui_Controller.instance.RefreshQuest();	
		}
	}
}
