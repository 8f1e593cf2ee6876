/*
 * Shows progress bars above buildings and the reward pop-ups that follow them. Timed stage bars
 * live in four parallel lists that share one index: timer, bar object, reward flag and a hidden
 * coin object. Create_Stage_ProgressBar appends one entry to each list. Update fills the bar,
 * plays sounds and reveals the reward in the completion window, and removes all four entries once
 * the timer passes 3. A single info bar is driven by times passed to SetInfoSetting, and mini bars
 * show a "+count" balloon until Delete_MiniBar_Stage. Awake loads every frame prefab once.
 */
using UnityEngine;
using System.Collections;

public class ProgressManager : MonoBehaviour {



	/////////////////////////////

	// LIST

	/////////////////////////////

	public enum Bar_Type {
		/// <summary>
		/// The ..._ING values choose icons in Create_Info_Stage_PrgressBar. The others choose icon
		/// and frame in Create_Stage_ProgressBar, where any value not listed in its switch falls
		/// back to the coin balloon.
		/// </summary>
		NORMAL = 0,
		MAKE_ARMY_WAIT = 1,
		MAKE_ARMY_ING = 2,
		MAKE_ARMY_GET = 3,
		PLANT_MAKE = 4,
		PLANT_ING = 5,
		PLANT_CROP = 6,
		BUSINESS_WAIT = 7,
		BUSINESS_ING = 8,
		BUSINESS_FINISH = 9,
		STORE_GET = 10,
		BUILDING_SELL = 11,
		CRISTAL_ING = 12,
		CRISTAL_FINISH = 13,
	};
	
	/// <summary>
	/// Chooses the balloon icon in Create_Mini_Bar: population for HUMAN_BUILD, mana for
	/// CIRCLE_TOWER.
	/// </summary>
	public enum MiniBar_Type {
		HUMAN_BUILD = 0,
		CIRCLE_TOWER = 1,
	};


	/////////////////////////////

	// MEMBER

	/////////////////////////////

	ArrayList m_Bar_Array = new ArrayList(); // ProgrssBar 어레이.

	/// <summary>
	/// Per-bar timer that Update also writes into the slider, gaining 1 every 1.5 seconds. Index i
	/// here matches index i in m_Bar_Array, m_View_CoinExp and m_Coin_Drop_Array, so entries are
	/// added to and removed from all four together.
	/// </summary>
	ArrayList m_Time_Array = new ArrayList(); // 시간 어레이.

	/// <summary>
	/// True when the bar at the same index was created with any of the coin, exp, mana or unit
	/// flags, so finishing it plays sounds and shows the reward.
	/// </summary>
	ArrayList m_View_CoinExp = new ArrayList(); // Coin 등을 획득 하였는가 체크.

	/// <summary>
	/// Update never reads these values. Each entry only makes Update advance and redraw the info
	/// bar once more per frame, and Delete_Info_Stage clears them all.
	/// </summary>
	ArrayList m_Time_Info_Array = new ArrayList(); // 정보용 어레이.

	/// <summary>
	/// Reward objects created hidden with each stage bar; Update shows one only when its finished
	/// bar carries a positive coin amount.
	/// </summary>
	ArrayList m_Coin_Drop_Array =  new ArrayList(); // Bar Generate 보류..

	/// <summary>
	/// Every mini bar from Create_Mini_Bar, destroyed together by Delete_MiniBar_Stage.
	/// </summary>
	ArrayList m_Mini_Bar_Array = new ArrayList(); // ProgrssBar 어레이.

	Bar_Type m_eBarType;
	int m_eBuildingID;

	/// <summary>
	/// Start value for new timers; nothing in this class assigns it, so it holds 0.
	/// </summary>
	float m_Drop_Time;

	/// <summary>
	/// True from Create_Info_Stage_PrgressBar until Delete_Info_Stage; OnApplicationPause checks it
	/// before removing the info bar.
	/// </summary>
	private bool m_Building_Info_Bar_Flag;

	/// <summary>
	/// True from Create_Mini_Bar until Delete_MiniBar_Stage; OnApplicationPause checks it before
	/// removing mini bars.
	/// </summary>
	private bool m_Building_Mini_Bar_Flag;

	private GameObject m_Mini_Bar_Frame;


	private GameObject Human_Mini_Bar_Frame;

	private GameObject m_Building_State_Frame;

	private GameObject m_Building_Finish_Frame;

	GameObject m_Bar_Frame;

	GameObject r_obj_Img;

	GameObject m_Bar_Info_Frame;

	GameObject r_obj_Info_Img;

	/// <summary>
	/// Elapsed and total seconds of the info bar, set by SetInfoSetting. Update adds frame time to
	/// the elapsed value and divides it by the total.
	/// </summary>
	float m_Info_NowPlaying_Time;

	float m_Info_MaxPlaying_Time;

	float m_Info_ProduceTime;

	GameObject Coin_Drop_UI;


	/////////////////////////////

	// SINGLETON

	/////////////////////////////

	private static ProgressManager s_Instance = null;
	
	/// <summary>
	/// On first use it searches the scene for a ProgressManager, and if none exists it creates a
	/// GameObject carrying the component; later calls reuse the cached reference.
	/// </summary>
	public static ProgressManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ProgressManager)) as ProgressManager;
				
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("ProgressManager");
					s_Instance = obj.AddComponent(typeof(ProgressManager)) as ProgressManager;
				}
			}
			
			return s_Instance;
		}
	}

	/// <summary>
	/// Clearing the cache makes a later access search the scene again instead of returning the old
	/// object.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	// Use this for initialization
	void Awake () {


		// Templates that every Create method instantiates, so they must be loaded before any of
		// those methods run.
		m_Building_Finish_Frame = Resources.Load("Prefab/UI/harvest_InfoBar/GageBar_Harvest") as GameObject;

		m_Building_State_Frame = Resources.Load("Prefab/UI/harvest_InfoBar/GageBar") as GameObject;

		m_Mini_Bar_Frame = Resources.Load("Prefab/UI/harvest_InfoBar/MiniBar") as GameObject;

		Coin_Drop_UI = Resources.Load("Prefab/UI/harvest_Icon/InGame/Harvest_Coin") as GameObject;
	}

	void OnApplicationPause(bool pause)
	{
		// When the app goes to the background, the info bar and mini bars are destroyed, while
		// stage bars are left for Update to finish.
		if(pause)
		{
			if( m_Building_Info_Bar_Flag)
			{
				Delete_Info_Stage();
			}
			
			if(m_Building_Mini_Bar_Flag)
			{
				Delete_MiniBar_Stage();
			}
		}
	}
	
	void Update () {
		// Stage bars: with deltaTime/1.5, a timer starting at 0 reaches 1 after 1.5 seconds. The
		// slider follows the timer and the label shows its percent, e.g. 0.456 shows "45.6%".
		for(int i =0; i<m_Time_Array.Count; i++)
		{
			float fPenselAmount = 0.0f;
			m_Time_Array[i] = (float)m_Time_Array[i] + Time.deltaTime/1.5f; // 시간 체크전용.0
			
			Transform[] transforms = ( (GameObject)m_Bar_Array[i]).GetComponentsInChildren<Transform>();
			
			foreach(Transform tc in transforms)
			{
				if(tc.name == "Progress_Bar")
				{
					tc.GetComponent<UISlider>().sliderValue = (float)m_Time_Array[i];
					
					fPenselAmount = tc.GetComponent<UISlider>().sliderValue * 100;
					
					// Completion window: the bar is hidden here. For reward bars, the amounts
					// stored on the hidden coin object are read back to choose sounds and the
					// numbers passed to Field_Number_Setting. A bar created with BarFlag false
					// starts at 0.99, already at this window.
					if(tc.GetComponent<UISlider>().sliderValue >= 0.99f && tc.GetComponent<UISlider>().sliderValue <= 1f) 
					{					
						( (GameObject)m_Bar_Array[i]).gameObject.SetActiveRecursively(false);

						if( (bool)m_View_CoinExp[i]) // 획득 했을때.
						{
							// 사운드 배치.
							int iCoion = ( (GameObject)m_Coin_Drop_Array[i]).GetComponent<MoneyAniController>().GetMoney();
							int iExp = ( (GameObject)m_Coin_Drop_Array[i]).GetComponent<MoneyAniController>().GetExp();
							int iMana = ( (GameObject)m_Coin_Drop_Array[i]).GetComponent<MoneyAniController>().GetMana();
							int iObjCnt = ( (GameObject)m_Coin_Drop_Array[i]).GetComponent<MoneyAniController>().GetUnit();

							// 사운드 동작

							if(iCoion > 0)
								Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_COIN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

							if(iExp > 0)
							{
								Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_EXP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);
							}

							if(iObjCnt > 0)
								Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HARVESTARMYANDMANA, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);

							if(iMana > 0)
								Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HARVESTARMYANDMANA, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.SUPPORTCHANNEL);

							// 필드 텍스트 동작.
							FieldNumberManager.instance.Field_Number_Setting( ( (GameObject)m_Coin_Drop_Array[i]).transform.position, iCoion, iExp, iMana, iObjCnt, FieldNumberManager.FieldNumber_Mode.MONEY_MODE);

							// The coin object itself is shown only for a positive coin amount;
							// exp, mana and unit rewards appear only through Field_Number_Setting.
							if(iCoion <= 0)
							{
								( (GameObject)m_Coin_Drop_Array[i]).gameObject.SetActiveRecursively(false);
							}
							else
							{
								( (GameObject)m_Coin_Drop_Array[i]).gameObject.SetActiveRecursively(true);
							}
						}
					}
				}
			}
			
			Transform[] transforms_text = ( (GameObject)m_Bar_Array[i]).GetComponentsInChildren<Transform>();
			
			foreach(Transform tc in transforms_text)
			{
				if(tc.name == "State_Text")
				{
					tc.GetComponent<UILabel>().text = fPenselAmount.ToString("n1")+ "%"; 
				}
			}
		}
		
		// Cleanup: a timer above 3 means 4.5 seconds after a 0 start, or about 3 seconds after a
		// 0.99 start ((3 - 0.99) × 1.5). The entry is taken out of all four parallel lists, and
		// its bar and coin object are destroyed.
		for(int i =0; i<m_Time_Array.Count; i++) // 지속시간 끝날때 비교...
		{
			if( (float)m_Time_Array[i] > 3.0f)
			{
				m_Time_Array[i] = 0.0f;
				m_Time_Array.Remove((float)m_Time_Array[i]);
				m_View_CoinExp.RemoveAt(i);
				Destroy( ( (GameObject)m_Bar_Array[i]).gameObject );
				m_Bar_Array.Remove( (GameObject)m_Bar_Array[i]);
				
				Destroy( ( (GameObject)m_Coin_Drop_Array[i]).gameObject );
				m_Coin_Drop_Array.Remove( (GameObject)m_Coin_Drop_Array[i]);

			}
		}
		
		// Info bar: elapsed over total drives the slider, and whole remaining seconds drive the
		// label. For example, total 60 and elapsed 12.7 give about 0.21 and 47. SetInfoSetting
		// must set the total first, because a total of 0 makes the ratio not finite.
		for(int i =0; i<m_Time_Info_Array.Count; i++)
		{
			
			string fPenselAmount = string.Empty;
			
			m_Info_NowPlaying_Time += Time.deltaTime;
			
			float fProgressTime = m_Info_NowPlaying_Time/m_Info_MaxPlaying_Time;
			
			int iTempTime = (int)(m_Info_MaxPlaying_Time - m_Info_NowPlaying_Time);

			fPenselAmount = Total_Scroll_Manager.instance.GetTime_ProgressBar_Setting(iTempTime, true);
			

			Transform[] transforms = m_Bar_Info_Frame.GetComponentsInChildren<Transform>();
			
			foreach(Transform tc in transforms)
			{
				if(tc.name == "Progress_Bar")
				{
					tc.GetComponent<UISlider>().sliderValue = fProgressTime;
					
					// At full, the frame is hidden and Delete_Info_Stage clears the list, which
					// ends this loop. Destroy takes effect only after the frame, so the label pass
					// below still finds the object.
					if(tc.GetComponent<UISlider>().sliderValue >= 1.0f)
					{
						m_Bar_Info_Frame.gameObject.SetActiveRecursively(false);
						Delete_Info_Stage();
					}
				}
			}
			
			Transform[] transforms_text = m_Bar_Info_Frame.GetComponentsInChildren<Transform>();
			
			foreach(Transform tc in transforms_text)
			{
				if(tc.name == "State_Text")
				{
					tc.GetComponent<UILabel>().text = fPenselAmount; 
				}
			}
	
		}


	}



	/// <summary>
	/// Lets callers check whether an info bar is currently shown.
	/// </summary>
	public bool GetBuildStage_Info_Bar_Flag()
	{
		return m_Building_Info_Bar_Flag;

	}

	public bool GetBuildStage_Mini_Bar_Flag()
	{
		return m_Building_Mini_Bar_Flag;
		
	}



	/// <summary>
	/// Places a mini bar under objParent with the prefab's local transform, writes "+Count" into
	/// its "Number" label, e.g. Count 3 gives "+3", and adds a balloon icon to its "_icon" child.
	/// </summary>
	public void Create_Mini_Bar(GameObject objParent, int Count, MiniBar_Type Bartype)
	{
		Vector3 m_fvPositon = objParent.transform.position;	
		Human_Mini_Bar_Frame = (GameObject)Instantiate (m_Mini_Bar_Frame, m_fvPositon,m_Mini_Bar_Frame.gameObject.transform.localRotation);
		Human_Mini_Bar_Frame.transform.parent =  objParent.gameObject.transform;
		

		Human_Mini_Bar_Frame.transform.localPosition = m_Mini_Bar_Frame.transform.localPosition;
		Human_Mini_Bar_Frame.transform.localRotation = m_Mini_Bar_Frame.transform.localRotation;
		Human_Mini_Bar_Frame.transform.localScale = m_Mini_Bar_Frame.transform.localScale;

		Transform[] transforms = Human_Mini_Bar_Frame.GetComponentsInChildren<Transform>();

		foreach(Transform tc in transforms)
		{
			if(tc.name == "Number")
			{
				// r_obj_Img is chosen in this first pass because the second pass over "_icon"
				// instantiates it. A type outside this switch would reuse the icon an earlier call
				// left in r_obj_Img.
				switch(Bartype)
				{
				
					case MiniBar_Type.HUMAN_BUILD:
					r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Population") as GameObject;
					tc.GetComponent<UILabel>().text = "+"+Count.ToString();
					break;

					case MiniBar_Type.CIRCLE_TOWER:
					r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Mana") as GameObject;
					tc.GetComponent<UILabel>().text = "+"+Count.ToString();
					break;
				}

			}
		}

		Transform[] transforms2 = Human_Mini_Bar_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform tc in transforms2)
		{
			if(tc.name == "_icon")
			{
				GameObject obj = Instantiate(r_obj_Img, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
				obj.transform.parent = tc.gameObject.transform;
				obj.transform.localPosition = r_obj_Img.transform.localPosition;
				obj.transform.localRotation = r_obj_Img.transform.localRotation; 
				// Scale is set to the width and height of the sprite's outer rectangle in its
				// atlas.
				obj.transform.localScale = new Vector3(r_obj_Img.GetComponent<UISprite>().GetAtlasSprite().outer.width, r_obj_Img.GetComponent<UISprite>().GetAtlasSprite().outer.height, 1);
			}
		}

		
		
		m_Building_Mini_Bar_Flag = true;
		m_Mini_Bar_Array.Add(Human_Mini_Bar_Frame);
	}

	/// <summary>
	/// Destroys every mini bar created so far and clears the flag.
	/// </summary>
	public void Delete_MiniBar_Stage() {
		
		m_Building_Mini_Bar_Flag = false;
		
		foreach(GameObject Obj in m_Mini_Bar_Array)
		{
			Destroy(Obj);
		}
	}
	
		
	/// <summary>
	/// Builds one stage bar above objParent and appends one entry to each parallel list. BarFlag
	/// false starts the timer at 0.99, so the bar completes almost at once. The bool flags mark
	/// which rewards the hidden coin object carries: Value is the coin, mana and unit amount and
	/// the army count label, while exp is always set to 1.
	/// </summary>
	public void Create_Stage_ProgressBar(GameObject objParent, Bar_Type Type, int StatidID, bool BarFlag = true, bool bExp = false, bool bCoin = false, bool bMana = false, bool bUnit = false, int Value = 0)
	{
		// Offset point above the parent, e.g. a parent at (10,0,5) gives (14,3.3,9.1). The bar's
		// local position is then replaced by the prefab's, so this point mainly places the coin
		// object.
		Vector3 m_fvPositon = objParent.transform.position;
		m_fvPositon.x += 4.0f;
		m_fvPositon.z += 4.1f;
		m_fvPositon.y += 3.3f;

		switch(Type)
		{
			
		// Army cards come from the unit table's file name through ArmyManager and keep their
		// prefab scale below; all other icons are resized to their atlas sprite.
		case Bar_Type.MAKE_ARMY_WAIT:
		case Bar_Type.MAKE_ARMY_GET:
			UnitTable UnitTableInfo =  TableManager.instance.GetUnitTableOnStaticId(StatidID, null);
			r_obj_Img = ArmyManager.instance.GetCardFaceAssetLoader(UnitTableInfo.szFileName);
			break;
			
		case Bar_Type.BUSINESS_WAIT:
		case Bar_Type.BUSINESS_FINISH:
		case Bar_Type.BUILDING_SELL:
			r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Coin") as GameObject;
			break;

		case Bar_Type.CRISTAL_FINISH:
			r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Mana") as GameObject;
			break;

		case Bar_Type.STORE_GET:
			r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Clock") as GameObject;
			break;
			
		case Bar_Type.PLANT_MAKE:
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_PLANTING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			// Crop icons are found by the id padded to two digits, e.g. id 3 loads
			// Sprite_(farm_03).
			r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Crop/Sprite_(farm_"+StatidID.ToString("d2")+")") as GameObject;
			break;
			
		case Bar_Type.PLANT_CROP:
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HARVEST, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Crop/Sprite_(farm_"+StatidID.ToString("d2")+")") as GameObject;
			break;
			
		default:
			r_obj_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Coin") as GameObject;
			break;
		}

		// BUSINESS_WAIT and STORE_GET use the GageBar frame, and every other type uses the harvest
		// frame. A BUILDING_SELL bar stays unparented, so its local values are world values and it
		// is not destroyed along with objParent.
		if(Type == Bar_Type.BUSINESS_WAIT || Type == Bar_Type.STORE_GET)
		{
			m_Bar_Frame = (GameObject)Instantiate (m_Building_State_Frame, m_fvPositon, m_Building_State_Frame.transform.localRotation);
			if(Type != Bar_Type.BUILDING_SELL) {
				m_Bar_Frame.transform.parent =  objParent.gameObject.transform;
			} 
			
			m_Bar_Frame.transform.localPosition = m_Building_State_Frame.transform.localPosition;
			m_Bar_Frame.transform.localRotation = m_Building_State_Frame.transform.localRotation;
			m_Bar_Frame.transform.localScale = m_Building_State_Frame.transform.localScale;
		}
		else
		{
			m_Bar_Frame = (GameObject)Instantiate (m_Building_Finish_Frame, m_fvPositon, m_Building_State_Frame.transform.localRotation);
			if(Type != Bar_Type.BUILDING_SELL) {
				m_Bar_Frame.transform.parent =  objParent.gameObject.transform;
			}  
			m_Bar_Frame.transform.localPosition = m_Building_Finish_Frame.transform.localPosition;
			m_Bar_Frame.transform.localRotation = m_Building_Finish_Frame.transform.localRotation;
			m_Bar_Frame.transform.localScale = m_Building_Finish_Frame.transform.localScale;
		}
		
		m_Bar_Frame.gameObject.SetActiveRecursively(true);
		
		// 아이콘 세팅.
		Transform[] transforms = m_Bar_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform tc in transforms)
		{	
			if(tc.name == "_icon")
			{
				GameObject obj = Instantiate(r_obj_Img, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
				
				if(obj != null) {
					obj.transform.parent = tc.gameObject.transform;
					obj.transform.localPosition = r_obj_Img.gameObject.transform.localPosition;
					obj.transform.localRotation = r_obj_Img.gameObject.transform.localRotation; 
					
					if(Type == Bar_Type.MAKE_ARMY_WAIT || Type == Bar_Type.MAKE_ARMY_GET) {
						obj.transform.localScale = r_obj_Img.gameObject.transform.localScale;
					} else {
						obj.transform.localScale = new Vector3(r_obj_Img.GetComponent<UISprite>().GetAtlasSprite().outer.width, r_obj_Img.GetComponent<UISprite>().GetAtlasSprite().outer.height, 1);
					}
					
					
				}
			}


			// The turbo child is always hidden on stage bars. "_number" shows "*Value" only for
			// army bars, e.g. Value 5 gives "*5", and is hidden otherwise.
			if(tc.name == "turbo")
			{
				tc.gameObject.SetActive(false);
			}

			if(tc.name == "_number")
				{
				if(Type == Bar_Type.MAKE_ARMY_WAIT || Type == Bar_Type.MAKE_ARMY_GET)
				{
					tc.GetComponent<UILabel>().text = "*"+Value.ToString();

				} 
				else
				{
					tc.gameObject.SetActive(false);
				}
			}
		}
		

		// The start value sets the animation: m_Drop_Time fills the bar over 1.5 seconds, while
		// 0.99 lands at the completion window.
		if(BarFlag)
		{
			m_Time_Array.Add(m_Drop_Time);
		}
		else
		{
			m_Time_Array.Add(0.99f);
		}

		m_Bar_Array.Add(m_Bar_Frame);
		
		if(bCoin || bExp || bMana || bUnit)
			m_View_CoinExp.Add(true);
		else
			m_View_CoinExp.Add(false);


		// The reward object is created hidden at the offset point, turned 90 degrees about Y;
		// Update later reads its amounts and decides whether to show it.
		GameObject Obj = (GameObject)Instantiate(Coin_Drop_UI, m_fvPositon, Quaternion.Euler(0,90,0) );
	
		if(bCoin)
			Obj.GetComponent<MoneyAniController>().SetMoney(Value);

		if(bExp)
			Obj.GetComponent<MoneyAniController>().SetExp(1);
			
		if(bMana)
			Obj.GetComponent<MoneyAniController>().SetMana(Value);

		if(bUnit)
			Obj.GetComponent<MoneyAniController>().SetUnit(Value);

		Obj.gameObject.SetActive(false);

		m_Coin_Drop_Array.Add(Obj); // 보류 시킨다.
	}
	
	// 스테이지 프로그래씨브바 지련.
	public void Delete_Stage_Bar() {
		
		// Coin objects are counted by m_Time_Array, which relies on the parallel lists having
		// equal length. All stage bars, their coin objects, the info timers and the info frame are
		// removed.
		for(int i =0; i<m_Time_Array.Count; i++) 
		{		
			Destroy((GameObject)m_Coin_Drop_Array[i]);
		}
		
		for(int i =0; i<m_Bar_Array.Count; i++) 
		{		
			Destroy((GameObject)m_Bar_Array[i]);
		}
		
		m_Coin_Drop_Array.Clear();
		m_Bar_Array.Clear();
		m_View_CoinExp.Clear();
		m_Time_Array.Clear();
		m_Time_Info_Array.Clear();
		
		if(m_Bar_Info_Frame)
		{
			Destroy(m_Bar_Info_Frame.gameObject);

		}
	}
	
	/// <summary>
	/// Update reads these times every frame and never resets them, so this is called to set the
	/// times for each new info bar.
	/// </summary>
	public void SetInfoSetting(float PlayingTime, float MaxTime, int ProduceTime) {
		
		m_Info_NowPlaying_Time = PlayingTime;
		
		m_Info_MaxPlaying_Time = MaxTime;
		
		m_Info_ProduceTime = ProduceTime;
		
	}
	
	// 프로그래씨브바 생성.
	public void Create_Info_Stage_PrgressBar(GameObject objParent, Bar_Type Type, int StaticId)
	{
		// Builds the single info bar under objParent from the GageBar frame; the entry added to
		// m_Time_Info_Array is what makes Update start advancing it.
		Vector3 m_fvPositon = objParent.transform.position;	
		
		string TempName = string.Empty;
		
		m_Time_Info_Array.Add(m_Drop_Time);
		m_eBarType = Type;
		m_eBuildingID = StaticId;
		
		
		switch(Type)
		{

		case Bar_Type.CRISTAL_ING:
			r_obj_Info_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Mana") as GameObject;
			break;
		case Bar_Type.BUSINESS_ING:
			r_obj_Info_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Coin") as GameObject;
			break;
		case Bar_Type.PLANT_ING:
			r_obj_Info_Img = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Crop/Sprite_(farm_"+StaticId.ToString("d2")+")") as GameObject;
			break;
			
		default:
			r_obj_Info_Img = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Hammer") as GameObject;
			break;
		}
		
		m_Bar_Info_Frame = (GameObject)Instantiate (m_Building_State_Frame, m_fvPositon, m_Building_State_Frame.transform.localRotation);
		m_Bar_Info_Frame.transform.parent =  objParent.gameObject.transform;
		m_Bar_Info_Frame.transform.localPosition = m_Building_State_Frame.transform.localPosition;
		m_Bar_Info_Frame.transform.localRotation = m_Building_State_Frame.transform.localRotation;
		m_Bar_Info_Frame.transform.localScale = m_Building_State_Frame.transform.localScale;
		
		// 아이콘 세팅.
		Transform[] transforms = m_Bar_Info_Frame.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform tc in transforms)
		{
			if(tc.name == "_icon")
			{
				// Army bars ignore r_obj_Info_Img and use a fixed face prefab; the "face" child is
				// then filled from the unit table for StaticId.
				if(Type == Bar_Type.MAKE_ARMY_ING)
				{
					GameObject obj = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Army/9999_who_face") as GameObject;
					GameObject objInstObj = Instantiate(obj, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
					objInstObj.transform.parent = tc.gameObject.transform;
					objInstObj.transform.localPosition = obj.gameObject.transform.localPosition;
					objInstObj.transform.localRotation = obj.gameObject.transform.localRotation; 
					objInstObj.transform.localScale = obj.gameObject.transform.localScale;
				}
				else
				{
					GameObject obj = Instantiate(r_obj_Info_Img, new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
					
					if(obj != null) {
						obj.transform.parent = tc.gameObject.transform;
						obj.transform.localPosition = r_obj_Info_Img.gameObject.transform.localPosition;
						obj.transform.localRotation = r_obj_Info_Img.gameObject.transform.localRotation; 
						
						if(Type == Bar_Type.MAKE_ARMY_ING) {
							obj.transform.localScale = r_obj_Info_Img.gameObject.transform.localScale;
						} else {
							obj.transform.localScale = new Vector3(r_obj_Info_Img.GetComponent<UISprite>().GetAtlasSprite().outer.width, r_obj_Info_Img.GetComponent<UISprite>().GetAtlasSprite().outer.height, 1);
						}
						
						
					}
				}
				
			}	
			
			if(tc.name == "face")
			{
				if(Type == Bar_Type.MAKE_ARMY_ING) {
					UnitTable temp_UnitTable = TableManager.instance.GetUnitTableOnStaticId(StaticId, null);
					ArmyManager.instance.HeroFace_Setting(temp_UnitTable, tc.gameObject, false);
				}
			}	
			
			if(Type == Bar_Type.CRISTAL_ING) {
				
				if(tc.name == "turbo")
				{
					tc.gameObject.SetActive(false);
				}
				
				if(tc.name == "_number")
				{
					tc.gameObject.SetActive(false);
				}
				
			} else if(Type == Bar_Type.MAKE_ARMY_ING) {				
				
				// Precondition: objParent must carry both BaseBuildObject and ArmyObject. The
				// label shows "*" and the count that the build table allows for that building and
				// unit.
				int iBuildID = objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID;
				int iGenUnitFrom = TableManager.instance.GetBuildTableOnStaticId_GenUnitFrom(iBuildID);
				int iGenUnitCount = TableManager.instance.GetBuildTableOnStaticId_AllowUnitNum(iBuildID,objParent.GetComponent<ArmyObject>().GetUnitTable().iID);
				
				if(tc.name == "_number")
				{
					tc.GetComponent<UILabel>().text = "*" + iGenUnitCount.ToString();		
					tc.gameObject.SetActive(true);
				}
				
			}else {			
				if(tc.name == "_number")
				{
					tc.gameObject.SetActive(false);
				}
			}
		}
		
		m_Building_Info_Bar_Flag = true;
		
	}
	
	// 프로그래씨브바 지련.
	public void Delete_Info_Stage() {
		
		// Clearing the list stops Update from driving the info bar; Unity's object check skips a
		// frame that was already destroyed.
		m_Building_Info_Bar_Flag = false;
		
		m_Time_Info_Array.Clear();
		
		if(m_Bar_Info_Frame)
		{
			Destroy(m_Bar_Info_Frame.gameObject);
		}
	}
	

}
