/*
 * Moves one farm plot's crop through seeding, three timed growth stages, completion and harvest,
 * swapping the crop sprite child and balloon UI at each step. StartSeeding shows the first sprite
 * after the build process delay. StartProduce schedules all three step coroutines from the start,
 * while LoadProduce schedules only the steps still ahead. The Step coroutines replace m_objCrop
 * until ProduceComplete marks the building PRODUCE_COMPLETE. Harvest and AccelProduceComplete hold
 * the progress state on through the same delay. The sibling BaseBuildObject holds the build state
 * that the icon events and RestartProduce read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FarmObject : MonoBehaviour
{
	long m_lStartProduceTime;				// 작물 생산 시작 시간
	long m_lEndProduceTime;					// 작물 생산 종료 시간
	/// <summary>
	/// Length of one growth stage: a third of the total produce time, truncated by integer
	/// division, so a total of 100 gives 33.
	/// </summary>
	long m_lTimeGrid;						// 시간당 성장 단계 평균치

	GameObject m_objCrop;					// 농장 작물 오브젝트
	GameObject m_objPickaxUI;				// 곡괭이 애니 오브젝트
	GameObject m_objCropUI;					// 생산 완료 UI Child 오브젝트
	GameObject m_objFinishUI;				// 생산 완료 UI 오브젝트

	/// <summary>
	/// Set when all icons are hidden, so OnViewIconEvent only restores icons after a matching hide.
	/// </summary>
	bool m_bCheckExitMoveMode;				// MoveMode Flag
	GrainTable m_stGrainTableInfo = null;

	/// <summary>
	/// Every crop sprite is instantiated with this Euler rotation, and BindCropImage then replaces
	/// it with the prefab's own rotation.
	/// </summary>
	Vector3 m_vFarmRocalRotate = new Vector3(30,225,0);



	void Awake()
	{
		m_bCheckExitMoveMode = false;

		// Create Ballon Ui
		Vector3 vCreatePosition = transform.position;
		vCreatePosition.y += 0.2f;
		// The pickaxe balloon sits slightly above the plot and is parented to it, so it moves and
		// is destroyed with the plot.
		m_objPickaxUI = GameObject.Instantiate(BuildResourceManager.instance.r_Balloon_Default_ZZZ, vCreatePosition, Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_objPickaxUI.transform.parent = transform;
	}

	// Use this for initialization
	void Start ()
	{
		// These handlers stay registered on the GameStateManager singleton until ClearIconEvent
		// removes them.
		GameStateManager.instance.OnHideIconEvent += OnHideIconEvent;
		GameStateManager.instance.OnViewIconEvent += OnViewIconEvent;		
	}

	public void ClearIconEvent()
	{
		GameStateManager.instance.OnHideIconEvent -= OnHideIconEvent;
		GameStateManager.instance.OnViewIconEvent -= OnViewIconEvent;
	}
	//! 모든 ui가 숨겨지는 event
	void OnHideIconEvent()
	{
		m_bCheckExitMoveMode = true;

		if (m_objPickaxUI && m_objPickaxUI.activeSelf)
		{
			m_objPickaxUI.SetActive(false);
		}

		if (m_objCropUI && m_objCropUI.activeSelf)
		{
			m_objCropUI.SetActive(false);
		}

		if (m_objFinishUI && m_objFinishUI.activeSelf)
		{
			m_objFinishUI.SetActive(false);
		}
	}

	//! 모든 ui가 켜지는 event
	void OnViewIconEvent()
	{
		if (m_bCheckExitMoveMode == true)
		{
			// Only the icons for the current build state come back: the harvest balloons when
			// complete, the pickaxe when waiting. Any other state leaves everything hidden.
			switch (this.gameObject.GetComponent<BaseBuildObject>().GetBuildState())
			{
			case NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE:
				if (m_objCropUI)
				{
					m_objCropUI.SetActive(true);
				}
				if (m_objFinishUI)
				{
					m_objFinishUI.SetActive(true);
				}
				break;

			case NormalGameManager.BUILD_STATE.WAITING:
				if (m_objPickaxUI)
				{
					m_objPickaxUI.SetActive(true);
				}
				break;
			}
			m_bCheckExitMoveMode = false;
		}
	}

	void OnApplicationPause(bool pause)
	{
		// WaitForSeconds does not count time spent paused, so on resume the growth schedule is
		// rebuilt from the stored timestamps.
		if (!pause)
		{
			RestartProduce();
		}
	}

	//! 곡괭이 애니 숨기기
	public void HidePickax()
	{
		m_objPickaxUI.SetActive(false);
	}

	//! 곡괭이 애니 보이기
	public void ViewPickax()
	{
		m_objPickaxUI.SetActive(true);
	}


	//! 현재까지 진행된 생산 시간
	public long GetPassTime()
	{
		// Elapsed time since production start on UserManager's command clock. It can exceed
		// GetTotalTime once the crop is finished.
		return UserManager.instance.GetCommandTime() - m_lStartProduceTime;
	}

	//! 총 생산 시간
	public long GetTotalTime()
	{
		return m_lEndProduceTime - m_lStartProduceTime;
	}

	//! 농작물 종료 시간 
	public long GetEndProduTime()
	{
		return m_lEndProduceTime;
	}

	//! 농장물 시작 시간
	public long GetStartProduceTime()
	{
		return m_lStartProduceTime;
	}

	//! 작물 테이블 정보. 
	public GrainTable GetGrainTable()
	{
		return m_stGrainTableInfo;
	}

	//! 작물 file 이름
	public string GetGrainFileName()
	{
		return m_stGrainTableInfo.szFileName;
	}

	

	//! 지정된 시간만큼 delay 후 게임 오브젝트를 삭제한다.
	IEnumerator DestroyDelayModify(GameObject objDestory, float fTimeDealy)
	{
		if (objDestory)
		{
			// The object passed in is the one destroyed, even though callers reassign m_objCrop
			// right after starting this coroutine.
			GameObject objTemp = objDestory;
			yield return new WaitForSeconds(fTimeDealy);
			Destroy(objTemp);
		}
	}



	//! 씨앗 심기 (최초 심기)
	public void StartSeeding(GrainTable stGrainTable)
	{
		ProgressManager.instance.Create_Stage_ProgressBar(this.gameObject, ProgressManager.Bar_Type.PLANT_MAKE, (int)stGrainTable.ImageIndex);
		HidePickax();
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(true);

		// Must be stored before the coroutine starts, because SeedingProduceSchedule reads its
		// ImageIndex.
		m_stGrainTableInfo = stGrainTable;

		StartCoroutine(SeedingProduceSchedule());
	}

	//! 씨앗을 심는 함수 초기 delay
	IEnumerator SeedingProduceSchedule()
	{
		yield return new WaitForSeconds(NormalGameManager.instance.GetBuildProcessTime());
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(false);

		BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_0));

		//깔끔한 삭제를 위해 잠시 기다림
		yield return new WaitForSeconds(0.01f);

		// The build object is hidden only after the stage 0 sprite exists and a short wait has
		// passed.
		gameObject.GetComponent<BaseBuildObject>().HideBuildObeject();
	}




	//! 서버꺼 받아서 시작
	public NormalGameManager.BUILD_STATE StartProduce(long lStartProduceTime, long lEndProduceTime)
	{
		// Example: start 0 and end 100 give Step1 after 33, Step2 after 66 and Step3 (completion)
		// after 100 units. Each is passed to WaitForSeconds as seconds.
		long lRemainTime = lEndProduceTime - lStartProduceTime;

		long lPassTime = lRemainTime / 3;

		m_lStartProduceTime		= lStartProduceTime;
		m_lEndProduceTime		= lEndProduceTime;
		m_lTimeGrid				= lRemainTime / 3;
		


		//이제 존나 기다려야지 아이고 아이고
		StartCoroutine("StartProduceSchedule_Step1"	, lPassTime);
		// The string overloads let RestartProduce and AccelProduceComplete stop these coroutines
		// by name.
		StartCoroutine("StartProduceSchedule_Step2"	, lPassTime * 2);
		StartCoroutine("StartProduceSchedule_Step3"	, lRemainTime);

		return NormalGameManager.BUILD_STATE.PRODUCING;
	}

	//! 이미 진행 중인 생산을 시작한다. 
	public NormalGameManager.BUILD_STATE LoadProduce(GrainTable stGrainTable , long lStartProduceTime, long lEndProduceTime)
	{
		NormalGameManager.BUILD_STATE eState = NormalGameManager.BUILD_STATE.PRODUCING;

		m_stGrainTableInfo = stGrainTable;

		long lTotalTime = lEndProduceTime - lStartProduceTime;
		// Time still left is the total minus the time elapsed since start. Zero or less means the
		// crop is already finished.
		long lMakingTime = lTotalTime - (UserManager.instance.GetCommandTime() - lStartProduceTime);
		long lGrowTime = 0;
	
		m_lStartProduceTime		= lStartProduceTime;
		m_lEndProduceTime		= lEndProduceTime;
		m_lTimeGrid				= lTotalTime / 3;


		gameObject.GetComponent<BaseBuildObject>().HideBuildObeject();
		HidePickax();

		// 완료 된 상태
		if (lMakingTime <= 0)
		{
			BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_3));
			ViewCropCompleteUI();
			eState = NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE;
		}

		// 3단계
		else if (lMakingTime <= m_lTimeGrid)
		{
			// Within the final third: shows the stage 2 sprite and schedules only completion.
			BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_2));
			StartCoroutine("StartProduceSchedule_Step3"	, lMakingTime);
			eState = NormalGameManager.BUILD_STATE.PRODUCING;
		}

		// 2단계
		else if (lMakingTime <= m_lTimeGrid*2)
		{
			// Example: total 90 (grid 30) with 40 elapsed leaves 50. Step2 fires in 20 (at 60
			// elapsed) and Step3 in 50.
			lGrowTime = lMakingTime - m_lTimeGrid;
			BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_1));
			StartCoroutine("StartProduceSchedule_Step2", lGrowTime);
			StartCoroutine("StartProduceSchedule_Step3", lMakingTime);
			eState = NormalGameManager.BUILD_STATE.PRODUCING;
		}

		// 1단계
		else
		{
			// Example: total 90 with 10 elapsed leaves 80. Step1 fires in 20, Step2 in 50 and
			// Step3 in 80, matching stage boundaries at 30, 60 and 90.
			lGrowTime = lMakingTime - (m_lTimeGrid*2);
			BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_0));
			StartCoroutine("StartProduceSchedule_Step1", lGrowTime);
			StartCoroutine("StartProduceSchedule_Step2", lGrowTime + m_lTimeGrid);
			StartCoroutine("StartProduceSchedule_Step3", lMakingTime);
			eState = NormalGameManager.BUILD_STATE.PRODUCING;
		}
		return eState;
	}

	


	//! 작물 변경 시작 함수
	IEnumerator StartProduceSchedule_Step1(long lLeftTime)
	{
		yield return new WaitForSeconds(lLeftTime);
		// The old sprite is destroyed 0.01s later while the next one is bound at once, so both
		// briefly overlap.
		StartCoroutine(DestroyDelayModify(m_objCrop,0.01f));
		BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_1));
	}

	//! 작물 변경 함수
	IEnumerator StartProduceSchedule_Step2(long lLeftTime)
	{
		yield return new WaitForSeconds(lLeftTime);
		StartCoroutine(DestroyDelayModify(m_objCrop,0.01f));
		BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_2));
	}

	//! 작물 변경 마지막 함수
	IEnumerator StartProduceSchedule_Step3(long lLeftTime)
	{
		yield return new WaitForSeconds(lLeftTime);

		StartCoroutine(DestroyDelayModify(m_objCrop,0.01f));

		ProduceComplete();
	}

	//! 작물 이미지 입히기 rotate 고정 
	void BindCropImage(UnityEngine.Object objCropImage)
	{
		// Farm Normal Image Creater
		m_objCrop = GameObject.Instantiate(objCropImage, transform.position, Quaternion.Euler(m_vFarmRocalRotate.x,m_vFarmRocalRotate.y,m_vFarmRocalRotate.z)) as GameObject;

		// Farm Image Anchor_Position Arange
		Vector3 vRocation = ((GameObject)objCropImage).transform.localRotation.eulerAngles;
		// The rotation passed to Instantiate is overridden by the prefab's own rotation. With no
		// parent yet, local rotation equals world rotation.
		m_objCrop.transform.localRotation = Quaternion.Euler(vRocation);

		// Farm Image Size Arange
        if (m_objCrop.transform.localScale.x < 5)
        {
            // Prefabs with an x scale below 5 are multiplied by the global build scale. For
            // example, a prefab scale of 1 with a build scale of 2 gives 2.
            m_objCrop.transform.localScale = new Vector3(
                m_objCrop.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                m_objCrop.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                m_objCrop.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
        }
        else
        {
            // Larger prefabs are resized from their UISprite's atlas sprite outer size times the
            // build scale, with z fixed at 1. For example, a 64x48 sprite at build scale 2 gives
            // 128x96.
            m_objCrop.transform.localScale = new Vector3(
                        m_objCrop.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildScale(),
                        m_objCrop.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildScale(),
                        1);
        }

		// Farm Image Attach
		m_objCrop.transform.parent = transform;
	}

	//! 생산 완료 UI
	void ViewCropCompleteUI()
	{
		// Create Ballon UI
		Vector3 vCreatePosition = transform.position;
		vCreatePosition.y += 0.5f;   // UI 위치 살ㅉㄱ높임 (강제로 높임)
		// The balloon is rebuilt on every completion, and Harvest destroys it together with
		// m_objFinishUI.
		m_objCropUI = GameObject.Instantiate(BuildResourceManager.instance.r_Balloon_Default, vCreatePosition, Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;
		m_objCropUI.transform.parent = transform;

		// 농장 넘버링 설정
		Transform[] transArray = m_objCropUI.GetComponentsInChildren<Transform>();
		// Fills the balloon child named _icon with this grain's UI image and hides the _number
		// child.
		foreach (Transform trans in transArray)
		{
			if (trans.name == "_icon")
			{
				UnityEngine.Object objTemp = BuildResourceManager.instance.GetCropUIResource(m_stGrainTableInfo.ImageIndex) as GameObject;
				GameObject objCropImage = GameObject.Instantiate(objTemp, new Vector3(0,0,0.0001f), Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;

				objCropImage.transform.parent = trans.gameObject.transform;		// Balloon Ui에 직접부착
				// These values are copied after parenting, so the icon keeps the prefab's offsets
				// relative to _icon rather than the world pose given to Instantiate.
				objCropImage.transform.localPosition = ((GameObject)objTemp).gameObject.transform.localPosition;
				objCropImage.transform.localRotation = ((GameObject)objTemp).gameObject.transform.localRotation;
				objCropImage.transform.localScale = ((GameObject)objTemp).gameObject.transform.localScale;			// 이미지 리로드 되지 못하게수정

			}
			else if (trans.name == "_number")
			{
				trans.gameObject.SetActive(false);
			}
		}

		// Create Harvest UI
		m_objFinishUI = GameObject.Instantiate(BuildResourceManager.instance.r_Farm_Finish, vCreatePosition, Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;
		m_objFinishUI.transform.parent = transform;
		m_objFinishUI.transform.localScale = new Vector3(
			m_objFinishUI.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
			m_objFinishUI.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
			m_objFinishUI.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
	}

	//! 생산 재개
	void RestartProduce()
	{
		// Only a crop that is still producing has step coroutines to rebuild. Complete or waiting
		// plots are left as they are.
		if (this.gameObject.GetComponent<BaseBuildObject>().GetBuildState() != NormalGameManager.BUILD_STATE.PRODUCING)
		{
			return;
		}

		// 코루틴 종료
		StopCoroutine("StartProduceSchedule_Step1");
		// StopCoroutine by name only stops coroutines started with the string overload, which is
		// why the steps are started that way.
		StopCoroutine("StartProduceSchedule_Step2");
		StopCoroutine("StartProduceSchedule_Step3");

		if (m_objCrop)
		{
			// LoadProduce binds a fresh sprite, so the current one is removed first to avoid two
			// crop children.
			Destroy(m_objCrop);
		}

		// 시작
		gameObject.GetComponent<BaseBuildObject>().SetBuildState(LoadProduce(m_stGrainTableInfo, m_lStartProduceTime, m_lEndProduceTime));
	}

	//! 생산 완료 핸들러
	void ProduceComplete()
	{
		// Shared by the Step3 timer and the accelerated path. It binds the final sprite, builds
		// the harvest balloons and marks the building complete.
		BindCropImage(BuildResourceManager.instance.GetCropResource(m_stGrainTableInfo.ImageIndex, BuildResourceManager.CROP_STEP.GROW_3));

		ViewCropCompleteUI();

		gameObject.GetComponent<BaseBuildObject>().SetBuildState(NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE);
	}

	//! 가속
	IEnumerator AccelViewCropCompleteUI(float fDealyTime)
	{
		yield return new WaitForSeconds(fDealyTime);

		StartCoroutine(DestroyDelayModify(m_objCrop,0.01f));

		ProduceComplete();

		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(false);
	}


	//! 생산 즉시완료
	public void AccelProduceComplete()
	{
		// 코루틴 종료
		StopCoroutine("StartProduceSchedule_Step1");
		StopCoroutine("StartProduceSchedule_Step2");
		StopCoroutine("StartProduceSchedule_Step3");
		// The progress state stays on through the build process delay, and AccelViewCropCompleteUI
		// clears it after completing.
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(true);
		StartCoroutine(AccelViewCropCompleteUI(NormalGameManager.instance.GetBuildProcessTime()));
	}

	//! 수확하기 
	public void Harvest()
	{
		// The harvest balloons go at once, while the crop sprite stays until HarvestSchedule's
		// delay ends.
		Destroy(m_objFinishUI);
		Destroy(m_objCropUI);
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(true);
		StartCoroutine(HarvestSchedule());
	}

	//! 수확의 코루틴
	IEnumerator HarvestSchedule()
	{
		yield return new WaitForSeconds(NormalGameManager.instance.GetBuildProcessTime());

		// 진행바를 지운다
		gameObject.GetComponent<BaseBuildObject>().SetDoProgressState(false);

		StartCoroutine(DestroyDelayModify(m_objCrop,0.01f));
	
		// Returns the plot to its empty look, with the pickaxe and the build object shown again.
		ViewPickax();
		gameObject.GetComponent<BaseBuildObject>().ViewBuildObject();

		// 하드코딩 ㅡㅡ
		if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
		{			
			Game_Ui_Controller.instance.RefreshQuest();
		}
	}
}
