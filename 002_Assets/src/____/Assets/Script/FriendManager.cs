/*
 * Keeps the client-side friend state for the social screens and builds the Unity UI that shows it.
 * Packet handlers and other managers store friend, recommended-user, search and invite data
 * through the setters, and the view methods read it back when they fill prefab instances.
 * ViewFriendFrame_New must run first: it creates m_Friend_Frame and m_Friend_Back_Frame, which
 * ViewFriend_Scroll, SetFaceBookRewardUI and Set_Friend_Find_Popup then search by child name.
 * ViewFriend_Scroll switches tabs behind the m_Friend_Scroll_Loading guard. GetTotalFriendHeroList
 * merges eligible friends with adventurers into one selection list, in the order set by
 * m_bFriend_Sorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendManager : MonoBehaviour
{
	/// <summary>
	/// Cached singleton reference, filled lazily by the instance getter and cleared in
	/// OnApplicationQuit.
	/// </summary>
	private static FriendManager s_Instance = null;

	/// <summary>
	/// Tab last shown by ViewFriend_Scroll; it is written only after that method has passed its
	/// loading guard.
	/// </summary>
	private FriendManager.FRIEND_TAB_NEW m_Friend_Tab;

	/// <summary>
	/// Friend entries. SetFriendList refills this list in place, so references handed out by
	/// GetFriendList stay valid across refreshes.
	/// </summary>
	public List<FriendManager.FriendDto> m_Friend_list = new List<FriendManager.FriendDto>();

	public FriendManager.SearchUserDto m_SearchUser_Info = new FriendManager.SearchUserDto();

	public List<FriendManager.SearchUserDto> m_RecomFriend = new List<FriendManager.SearchUserDto>();

	/// <summary>
	/// Set false in Awake; only SetViewRankAniFlag changes it.
	/// </summary>
	private bool m_bViewRankAniFlag;

	public FriendManager.InviteDto m_invite = new FriendManager.InviteDto();

	public List<FriendManager.InviteRewardDto> m_invitedReward_list = new List<FriendManager.InviteRewardDto>();

	public List<FriendManager.InviteFriendDto> m_invitedFriend_list = new List<FriendManager.InviteFriendDto>();

	public List<TreasureManager.RewardDto> m_reward_list = new List<TreasureManager.RewardDto>();

	public List<InvFriendPacket.InviteInfo> m_invite_Success_list = new List<InvFriendPacket.InviteInfo>();

	/// <summary>
	/// Social entries the player has ticked on the invite tab. SetAddFriendCheck toggles entries;
	/// ClearCheckFriendList, ViewFriend_Scroll and SetInviteFriendPlusList empty the list.
	/// </summary>
	public List<C2SHub2Manager.FriendDataInfo> m_AddCheckFriendList = new List<C2SHub2Manager.FriendDataInfo>();

	public bool m_bLoading;

	private ArmyManager.EnemyDto m_stEnemyUserInfo = new ArmyManager.EnemyDto();

	public GameObject m_Post_Frame;

	private GameObject m_Friend_Frame;

	private GameObject m_Friend_Find_Frame;

	private GameObject m_Friend_Back_Frame;

	/// <summary>
	/// Cached in ViewFriendFrame_New so SetAddFriendCheck can recolor the invite label without
	/// searching the frame again.
	/// </summary>
	private GameObject m_Friend_Invite_Text;

	/// <summary>
	/// Cached in ViewFriendFrame_New; SetAddFriendCheck tints its sprite green when at least one
	/// entry is ticked and grey when none are.
	/// </summary>
	private GameObject m_Friend_Invite_Button;

	/// <summary>
	/// Re-entry guard for ViewFriend_Scroll. It starts true, ViewFriend_Scroll clears it on entry,
	/// and it stays false until SetFriendScorllLoadingFlag(true) is called.
	/// </summary>
	private bool m_Friend_Scroll_Loading = true;

	/// <summary>
	/// True puts eligible friends ahead of adventurers in GetTotalFriendHeroList; false puts
	/// adventurers first.
	/// </summary>
	private bool m_bFriend_Sorting = true;

	/// <summary>
	/// Lazy singleton accessor. It first searches the loaded scene for an existing FriendManager.
	/// If none is found, it creates a GameObject named FriendManager and adds the component, so
	/// callers never receive null from this getter.
	/// </summary>
	public static FriendManager instance
	{
		get
		{
			if (FriendManager.s_Instance == null)
			{
				FriendManager.s_Instance = (UnityEngine.Object.FindObjectOfType(typeof(FriendManager)) as FriendManager);
				if (FriendManager.s_Instance == null)
				{
					GameObject gameObject = new GameObject("FriendManager");
					FriendManager.s_Instance = (gameObject.AddComponent(typeof(FriendManager)) as FriendManager);
				}
			}
			return FriendManager.s_Instance;
		}
	}

	/// <summary>
	/// Clears the cached reference at quit, so a later access to instance searches the scene again
	/// instead of returning the old reference.
	/// </summary>
	private void OnApplicationQuit()
	{
		FriendManager.s_Instance = null;
	}

	/// <summary>
	/// DontDestroyOnLoad keeps this manager, and the lists it holds, alive across scene loads. The
	/// rank animation flag starts false on each new component.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.m_bViewRankAniFlag = false;
	}

	public void SetEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo)
	{
		this.m_stEnemyUserInfo = stEnemyUserInfo;
	}

	public ArmyManager.EnemyDto GetEnemyUserInfo()
	{
		return this.m_stEnemyUserInfo;
	}

	public GameObject GetFriendFindFrame()
	{
		return this.m_Friend_Find_Frame;
	}

	public FriendManager.FRIEND_TAB_NEW GetFriendTab()
	{
		return this.m_Friend_Tab;
	}

	/// <summary>
	/// Copies the entries into the existing list instead of storing the caller's list, so later
	/// changes to listFriendInfo do not affect m_Friend_list. An empty input leaves the list empty.
	/// </summary>
	public void SetFriendList(List<FriendManager.FriendDto> listFriendInfo)
	{
		this.m_Friend_list.Clear();
		foreach (FriendManager.FriendDto current in listFriendInfo)
		{
			this.m_Friend_list.Add(current);
		}
	}

	public List<FriendManager.FriendDto> GetFriendList()
	{
		return this.m_Friend_list;
	}

	/// <summary>
	/// Removes entries whose iUserId matches UserID. An id that is not in the list leaves the list
	/// unchanged.
	/// </summary>
	public void RemoveFriend(long UserID)
	{
		for (int i = 0; i < this.m_Friend_list.Count; i++)
		{
			if (this.m_Friend_list[i].iUserId == UserID)
			{
				this.m_Friend_list.RemoveAt(i);
			}
		}
	}

	public void SetFriendListClear()
	{
		this.m_Friend_list.Clear();
	}

	/// <summary>
	/// Undoes Set_Search_Friend_Info_View: shows the find prompt label and hides the search result
	/// card again. The true argument also visits inactive children, so hidden objects are found.
	/// Does nothing when the friend frame has not been created.
	/// </summary>
	public void SearchFriendReset()
	{
		if (this.m_Friend_Frame != null)
		{
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "Label(Find_Text)")
				{
					transform.gameObject.SetActive(true);
				}
				if (transform.name == "Search_Friend_Card")
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetViewRankAniFlag(bool bViewRankAniFlag)
	{
		this.m_bViewRankAniFlag = bViewRankAniFlag;
	}

	public bool GetViewRankAniFlag()
	{
		return this.m_bViewRankAniFlag;
	}

	/// <summary>
	/// Replaces, by reference, every entry whose iUserId equals friendInfo.iUserId with the passed
	/// object. If no entry matches, the list is unchanged and the new data is dropped.
	/// </summary>
	public void SetPresentTimeSetting(FriendManager.FriendDto friendInfo)
	{
		for (int i = 0; i < this.m_Friend_list.Count; i++)
		{
			if (this.m_Friend_list[i].iUserId == friendInfo.iUserId)
			{
				this.m_Friend_list[i] = friendInfo;
			}
		}
	}

	public void SetMyPresentSetting(bool bPresentFlag)
	{
	}

	/// <summary>
	/// Shows one search result: hides the find prompt, activates the result card, writes the
	/// nickname and applies the localized font, and loads the profile image from hub_uid and
	/// iInflowType. The card is matched twice by the same name, once to activate it and once to
	/// hand searchUser to its Friend_Add_Button component.
	/// </summary>
	public void Set_Search_Friend_Info_View(FriendManager.SearchUserDto searchUser)
	{
		if (this.m_Friend_Frame != null)
		{
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "Label(Find_Text)")
				{
					transform.gameObject.SetActive(false);
				}
				if (transform.name == "Search_Friend_Card")
				{
					transform.gameObject.SetActive(true);
				}
				if (transform.name == "Search_id")
				{
					transform.GetComponent<UILabel>().text = searchUser.szNickname;
					LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
				}
				if (transform.name == "Search_User")
				{
					ImageStreamManager.instance.SetFriendImage(transform.gameObject, searchUser.hub_uid, searchUser.iInflowType);
				}
				if (transform.name == "Search_Friend_Card")
				{
					transform.GetComponent<Friend_Add_Button>().SetFriendInfo(searchUser);
				}
			}
		}
	}

	/// <summary>
	/// Writes the friend count as count/max into the _text(Alliance) label. The shown count is one
	/// less than the list size: with 11 entries and m_iMaxFriendCnt of 50 the label reads 10/50,
	/// and an empty list reads -1/50.
	/// </summary>
	public void ViewFriend_Count()
	{
		if (this.m_Friend_Frame != null)
		{
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "_text(Alliance)")
				{
					// The count is read through the singleton rather than this, which is the same
					// list once the singleton is set.
					int num = FriendManager.instance.GetFriendList().Count;
					num--;
					transform.GetComponent<UILabel>().text = num.ToString() + "/" + SettingManager.instance.m_iMaxFriendCnt.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Switches the friend screen to FriendTab. Nothing happens when the frame is missing or the
	/// loading guard is closed, so repeated taps during a load are ignored. The method clears
	/// existing scroll cards, sets the visibility of children for the tab, and recolors the four
	/// tab titles. It then destroys any open find popup, clears the ticked invite list and starts
	/// loading the tab's content. It expects ViewFriendFrame_New to have run, because the back
	/// frame is used without a null check.
	/// </summary>
	public void ViewFriend_Scroll(FriendManager.FRIEND_TAB_NEW FriendTab)
	{
		if (this.m_Friend_Frame != null && this.m_Friend_Scroll_Loading)
		{
			// Closed here. Of the four tabs, only TAB_4_OPTION reopens the guard within this
			// method; the other tabs leave it closed until SetFriendScorllLoadingFlag(true) is
			// called.
			this.m_Friend_Scroll_Loading = false;
			Total_Scroll_Manager.instance.Destroy_Card();
			if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
			{
				this.ViewFriend_Count();
			}
			Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "count")
				{
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
					{
						transform.gameObject.SetActive(true);
					}
					else
					{
						transform.gameObject.SetActive(false);
					}
				}
				if (transform.name == "_invite_Text")
				{
					LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_SOCIAL_FRIEND_REQUEST, new object[0]);
				}
				if (transform.name == "info_login")
				{
					transform.gameObject.SetActive(false);
				}
				// The empty-list info panel is shown whenever the friend list has no entries,
				// whatever the tab.
				if (transform.name == "info")
				{
					if (FriendManager.instance.GetFriendList().Count == 0)
					{
						transform.gameObject.SetActive(true);
					}
					else
					{
						transform.gameObject.SetActive(false);
					}
				}
				// Exactly one of z_back1 to z_back4 stays active, matching the tab's position in
				// FRIEND_TAB_NEW. For example, TAB_3_FIND_FRIEND activates z_back3 and hides the
				// other three.
				if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
				{
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(true);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(false);
					}
				}
				else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
				{
					if (transform.name == "_info_invite")
					{
						// Reads the invite count from the InviteDto last stored by SetInviteInfo.
						// The field is initialized, so this does not fail before the data arrives.
						transform.GetComponent<UILabel>().text = FriendManager.instance.GetFriendInviteCount().iInviteCount.ToString();
					}
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(true);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(false);
					}
				}
				else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
				{
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(true);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(false);
					}
				}
				else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_4_OPTION)
				{
					if (transform.name == "z_back1")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back2")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back3")
					{
						transform.gameObject.SetActive(false);
					}
					if (transform.name == "z_back4")
					{
						transform.gameObject.SetActive(true);
					}
				}
			}
			// The tab is recorded only here, after the guard, so GetFriendTab reports the last tab
			// that actually loaded.
			this.m_Friend_Tab = FriendTab;
			Ui_Link.instance.m_Scroll_Main_Frame.SetActive(true);
			// Highlight color for the selected tab title. Every other title is reset to white in
			// the loop below.
			Color color = new Color(0.54f, 0.89f, 0f, 1f);
			Transform[] componentsInChildren2 = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array2 = componentsInChildren2;
			for (int j = 0; j < array2.Length; j++)
			{
				Transform transform2 = array2[j];
				if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
				{
					if (transform2.name == "Have_Not_Friend")
					{
						transform2.gameObject.SetActive(false);
					}
				}
				if (transform2.name == "_Title1")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_SUB_SOCIAL_FRIEND, new object[0]);
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
					{
						transform2.GetComponent<UILabel>().color = color;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_Title2")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_SOCIAL_FRIEND_ADD, new object[0]);
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
					{
						transform2.GetComponent<UILabel>().color = color;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_Title3")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_SOCIAL_FRIEDN_SEARCH, new object[0]);
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
					{
						transform2.GetComponent<UILabel>().color = color;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_Title4")
				{
					if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_4_OPTION)
					{
						transform2.GetComponent<UILabel>().color = color;
					}
					else
					{
						transform2.GetComponent<UILabel>().color = Color.white;
					}
				}
				if (transform2.name == "_result_gem")
				{
					LocalizeManager.instance.SetLocalTextKey(transform2.gameObject, String_Define.T_String.TB_POPUP_REWARD_TEXT, new object[]
					{
						SettingManager.instance.m_iFacebookLoginBonus.ToString()
					});
				}
			}
			// Uses m_Friend_Back_Frame without a null check, so ViewFriendFrame_New must have
			// created it.
			Transform[] componentsInChildren3 = this.m_Friend_Back_Frame.GetComponentsInChildren<Transform>(true);
			Transform[] array3 = componentsInChildren3;
			for (int k = 0; k < array3.Length; k++)
			{
				Transform transform3 = array3[k];
				if (transform3.name == "_info_tip")
				{
					LocalizeManager.instance.SetLocalTextKey(transform3.gameObject, String_Define.T_String.TB_FRIEND_TIP_FACEBOOK, new object[]
					{
						SettingManager.instance.m_iFacebookLoginBonus.ToString()
					});
				}
			}
			// Unity's overloaded null comparison treats a destroyed object as null. A find frame
			// destroyed on an earlier switch is therefore skipped, even though the field still
			// holds its reference.
			if (this.m_Friend_Find_Frame != null)
			{
				UnityEngine.Object.Destroy(this.m_Friend_Find_Frame.gameObject);
			}
			// Ticked invite entries do not carry over between tabs, so the invite button colors
			// set earlier can no longer match the list.
			this.ClearCheckFriendList();
			if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_1_MY_FRIEND)
			{
				Game_Ui_Controller.instance.Reset_Friend_Scroll();
				Total_Scroll_Manager.instance.Create_Friend_List_Scroll_Frame();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND);
			}
			else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_2_INVITE_FRIEND)
			{
				Game_Ui_Controller.instance.Reset_Friend_Scroll();
				// When the hub switch is on, the invite tab's content comes from a coroutine on
				// C2SHub2Manager that runs on this MonoBehaviour. Otherwise the invite scroll is
				// built directly.
				if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
				{
					base.StartCoroutine(C2SHub2Manager.instance.GetAllOtherFriendListSchedule());
				}
				else
				{
					Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
				}
			}
			else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_3_FIND_FRIEND)
			{
				RecomFriendPacket.instance.RecomFriendPacketSendMessage();
			}
			else if (FriendTab == FriendManager.FRIEND_TAB_NEW.TAB_4_OPTION)
			{
				// The option tab loads nothing, so the guard is reopened at once.
				this.SetFriendScorllLoadingFlag(true);
			}
		}
	}

	/// <summary>
	/// Sets the visibility of the bt_login button. It is hidden when the language code is ZHO and
	/// hidden when the hub switch is off. It is shown only when the hub is on, Facebook is not
	/// linked and bViewFaceBookRewardUI is false. Requires m_Friend_Frame to exist, because it is
	/// used without a null check.
	/// </summary>
	public void SetFaceBookRewardUI(bool bViewFaceBookRewardUI)
	{
		Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "bt_login")
			{
				if (ValrefenModuleManager.instance.CallC2SGetLanguage() == "ZHO")
				{
					transform.gameObject.SetActive(false);
				}
				else if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
				{
					if (!C2SHub2Manager.instance.IsFacebookLinked() && !bViewFaceBookRewardUI)
					{
						transform.gameObject.SetActive(true);
					}
					else
					{
						transform.gameObject.SetActive(false);
					}
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetFriendScorllLoadingFlag(bool flag)
	{
		this.m_Friend_Scroll_Loading = flag;
	}

	/// <summary>
	/// Builds the friend screen. It clears the current cards, instantiates the friend frame and
	/// back frame under the bar frame, and registers both with Ui_Link. It caches the invite button
	/// and label and starts them in the grey-and-black state that SetAddFriendCheck uses for an
	/// empty list. The local position and scale are copied from the prefab after parenting, because
	/// assigning transform.parent keeps the world transform rather than the prefab's local values.
	/// </summary>
	public void ViewFriendFrame_New()
	{
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		GameObject bar_Frame = Ui_Link.instance.m_Bar_Frame;
		GameObject friend_Frame_New = Ui_Link.instance.m_Friend_Frame_New;
		this.m_Friend_Frame = (UnityEngine.Object.Instantiate(friend_Frame_New, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject);
		this.m_Friend_Frame.transform.parent = bar_Frame.transform;
		this.m_Friend_Frame.transform.localPosition = friend_Frame_New.gameObject.transform.localPosition;
		this.m_Friend_Frame.transform.localScale = friend_Frame_New.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(this.m_Friend_Frame);
		Transform[] componentsInChildren = this.m_Friend_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "_invite_back")
			{
				this.m_Friend_Invite_Button = transform.gameObject;
				this.m_Friend_Invite_Button.GetComponent<UISlicedSprite>().color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (transform.name == "_invite_Text")
			{
				this.m_Friend_Invite_Text = transform.gameObject;
				this.m_Friend_Invite_Text.GetComponent<UILabel>().color = new Color(0f, 0f, 0f);
			}
		}
		GameObject friend_Back_Frame = Ui_Link.instance.m_Friend_Back_Frame;
		this.m_Friend_Back_Frame = (UnityEngine.Object.Instantiate(friend_Back_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject);
		this.m_Friend_Back_Frame.transform.parent = bar_Frame.transform;
		this.m_Friend_Back_Frame.transform.localPosition = friend_Back_Frame.gameObject.transform.localPosition;
		this.m_Friend_Back_Frame.transform.localScale = friend_Back_Frame.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(this.m_Friend_Back_Frame);
	}

	public GameObject FriendFrame_New()
	{
		return this.m_Friend_Frame;
	}

	/// <summary>
	/// Opens the gift popup for one friend. The profile, unit and info sections are hidden, and the
	/// friend's nickname and the gift amount from the manage table are filled in.
	/// GetComponentsInChildren is called without true here, so only children that are active in the
	/// prefab are visited and renamed or hidden.
	/// </summary>
	public void Set_Friend_Present_Popup(FriendManager.FriendDto FriendInfo)
	{
		GameObject popup_Frame = Ui_Link.instance.m_Popup_Frame;
		GameObject popup_Present_Frame = Ui_Link.instance.m_Popup_Present_Frame;
		GameObject gameObject = UnityEngine.Object.Instantiate(popup_Present_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		gameObject.transform.parent = popup_Frame.gameObject.transform;
		gameObject.transform.localPosition = popup_Present_Frame.gameObject.transform.localPosition;
		gameObject.transform.localScale = popup_Present_Frame.gameObject.transform.localScale;
		Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "1_info")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "0_profile_friend")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "1_profile")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "2_unit")
			{
				transform.gameObject.SetActive(false);
			}
			if (transform.name == "Label_(info)")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIEND_PRESENT_TEXT, new object[]
				{
					FriendInfo.szNickname,
					TableManager.instance.GetManageTable().iFriendGift
				});
			}
			if (transform.name == "_present")
			{
				transform.GetComponent<UILabel>().text = "+" + TableManager.instance.GetManageTable().iFriendGift.ToString();
			}
			if (transform.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIEND_PRESENT_TEXT_TITLE, new object[0]);
			}
		}
		Ui_Link.instance.Set_Popup_Card(gameObject);
	}

	/// <summary>
	/// Opens the find popup as a child of the friend frame, so the friend frame must already exist.
	/// ViewFriend_Scroll destroys this popup on the next tab switch. The recommended-friend scroll
	/// is built inside it from the data already in m_RecomFriend.
	/// </summary>
	public void Set_Friend_Find_Popup()
	{
		GameObject friend_Find_Frame = Ui_Link.instance.m_Friend_Find_Frame;
		this.m_Friend_Find_Frame = (UnityEngine.Object.Instantiate(friend_Find_Frame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject);
		this.m_Friend_Find_Frame.transform.parent = this.m_Friend_Frame.gameObject.transform;
		this.m_Friend_Find_Frame.transform.localPosition = friend_Find_Frame.gameObject.transform.localPosition;
		this.m_Friend_Find_Frame.transform.localScale = friend_Find_Frame.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(this.m_Friend_Find_Frame);
		Transform[] componentsInChildren = this.m_Friend_Find_Frame.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "Label(Find_Text)")
			{
				LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FRIEND_FIND_TEXT, new object[0]);
			}
		}
		Total_Scroll_Manager.instance.Create_Recom_Friend_Scroll_Frame(this.m_Friend_Find_Frame);
	}

	/// <summary>
	/// Stores the caller's list itself, unlike SetFriendList, so DeleteRecomFriend also changes the
	/// list the caller passed in.
	/// </summary>
	public void SetRecomFriendList(List<FriendManager.SearchUserDto> searchUser_list)
	{
		this.m_RecomFriend = searchUser_list;
	}

	public void SetSearchFriendInfo(FriendManager.SearchUserDto searchUser_list)
	{
		this.m_SearchUser_Info = searchUser_list;
	}

	public List<FriendManager.SearchUserDto> GetRecomFriendList()
	{
		return this.m_RecomFriend;
	}

	public FriendManager.SearchUserDto GetSearchFriendInfo()
	{
		return this.m_SearchUser_Info;
	}

	/// <summary>
	/// Removes recommended entries whose iUserId matches UserID, for example after a friend request
	/// is sent. An unknown id changes nothing.
	/// </summary>
	public void DeleteRecomFriend(long UserID)
	{
		for (int i = 0; i < this.m_RecomFriend.Count; i++)
		{
			if (this.m_RecomFriend[i].iUserId == UserID)
			{
				this.m_RecomFriend.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Coroutine; it must be run with StartCoroutine, because calling it directly only creates the
	/// iterator. A non-positive iUserId opens no popup. With the hub switch on, it waits one frame
	/// before building. The popup prefab is loaded from Resources on each call, and
	/// Friend_Info_Popup fills the content.
	/// </summary>
	public IEnumerator Set_Friend_UserInfo_Popup(FriendManager.Friend_Detail_Info friendInfo, bool bViewRanking)
	{
		if (friendInfo.iUserId > 0L)
		{
			if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
			{
				yield return null;
			}
			GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
			GameObject IconImg = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/Popup_Friend") as GameObject;
			GameObject objImg = UnityEngine.Object.Instantiate(IconImg, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			objImg.transform.parent = Popup_Frame.gameObject.transform;
			objImg.transform.localPosition = IconImg.gameObject.transform.localPosition;
			objImg.transform.localScale = IconImg.gameObject.transform.localScale;
			objImg.gameObject.GetComponent<Friend_Info_Popup>().ViewFriendInfo(friendInfo, bViewRanking);
			Ui_Link.instance.Set_Popup_Card(objImg);
			Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.TWOBUTTON);
		}
		yield break;
	}

	/// <summary>
	/// Builds the friend popup in its warning layout. The info, friend profile, gift and inventory
	/// sections are hidden, and the warning, profile and unit sections are shown with the friend's
	/// image, name and hero card. AddFlag chooses the second line of text: the join text when true,
	/// and the leave text with the nickname when false. Does nothing for a non-positive iUserId.
	/// </summary>
	public void Set_Friend_Alliance_Add_Delete(FriendManager.Friend_Detail_Info friendInfo, bool AddFlag)
	{
		if (friendInfo.iUserId > 0L)
		{
			GameObject popup_Frame = Ui_Link.instance.m_Popup_Frame;
			GameObject original = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/Popup_Friend") as GameObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(original, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			gameObject.transform.parent = popup_Frame.gameObject.transform;
			gameObject.transform.localPosition = original.gameObject.transform.localPosition;
			gameObject.transform.localScale = original.gameObject.transform.localScale;
			Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>(true);
			Transform[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				Transform transform = array[i];
				if (transform.name == "1_info")
				{
					transform.gameObject.SetActive(false);
				}
				if (transform.name == "2_warning")
				{
					transform.gameObject.SetActive(true);
				}
				if (transform.name == "0_profile_friend")
				{
					transform.gameObject.SetActive(false);
				}
				if (transform.name == "1_profile")
				{
					transform.gameObject.SetActive(true);
				}
				if (transform.name == "3_present")
				{
					transform.gameObject.SetActive(false);
				}
				if (transform.name == "1_inven")
				{
					transform.gameObject.SetActive(false);
				}
				if (transform.name == "User_1")
				{
					ImageStreamManager.instance.SetFriendImage(transform.gameObject, friendInfo.hub_uid, friendInfo.iInflowType);
				}
				if (transform.name == "Label(name)")
				{
					transform.GetComponent<UILabel>().text = friendInfo.szNickname;
					LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
				}
				if (transform.name == "Label(class)")
				{
					transform.gameObject.SetActive(false);
				}
				if (transform.name == "2_unit")
				{
					transform.gameObject.SetActive(true);
					// A fresh hero card is instantiated under 2_unit on each call and fed the
					// friend's UnitInfo.
					GameObject original2 = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)") as GameObject;
					GameObject gameObject2 = UnityEngine.Object.Instantiate(original2, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
					gameObject2.transform.parent = transform;
					gameObject2.transform.localPosition = original2.gameObject.transform.localPosition;
					gameObject2.transform.localScale = original2.gameObject.transform.localScale;
					ArmyManager.UnitDto unit = friendInfo.UnitInfo;
					gameObject2.GetComponent<Hero_Card>().SetBattleHeroInfo(unit, true, string.Empty, 0L, 0);
				}
				if (transform.name == "Label(info)")
				{
					LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_POPUP_FRIEND_DELETE_SUBJECT, new object[0]);
				}
				if (transform.name == "Label(info)2")
				{
					if (AddFlag)
					{
						LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_ALLIANCE_HELP_USER_JOIN, new object[0]);
					}
					else
					{
						LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_ALLIANCE_USER_OUT, new object[]
						{
							friendInfo.szNickname
						});
					}
				}
				if (transform.name == "_tip")
				{
					LocalizeManager.instance.SetLocalTextKey(transform.gameObject, String_Define.T_String.TB_FREIND_INFO_TIP, new object[0]);
				}
			}
			Ui_Link.instance.Set_Popup_Card(gameObject);
		}
	}

	/// <summary>
	/// Builds the list of helpers to choose from: friends that are not the owner entry and whose
	/// iUseOffExpireDate has passed, plus adventurers. Both source lists are sorted in place first,
	/// so the friend list held here is reordered as a side effect. Adventurers are added only while
	/// the combined list is below m_iMaxFriendCnt, and friends have no cap. For example, with a max
	/// of 5, 3 eligible friends and 4 adventurers: friends first gives 3 + 2 = 5 entries, while
	/// adventurers first gives 4 + 3 = 7 entries.
	/// </summary>
	public List<FriendManager.TotalFriendHeroInfo> GetTotalFriendHeroList()
	{
		bool bFriendSorting = FriendManager.instance.GetFriendSorting();
		List<FriendManager.TotalFriendHeroInfo> list = new List<FriendManager.TotalFriendHeroInfo>();
		if (bFriendSorting)
		{
			List<FriendManager.FriendDto> friendList = FriendManager.instance.GetFriendList();
			friendList.Sort(new Comparison<FriendManager.FriendDto>(SortingManager.instance.FriendSort.Compare));
			List<ArmyManager.AdventurerDto> adventurerList = ArmyManager.instance.GetAdventurerList();
			adventurerList.Sort(new Comparison<ArmyManager.AdventurerDto>(SortingManager.instance.AdvenFriendSort.Compare));
			foreach (FriendManager.FriendDto current in friendList)
			{
				if (!current.bOwner)
				{
					// Eligible only when the command time is strictly past the expire date. With a
					// command time of 1000, an expire date of 900 gives 100 and the friend is
					// included, while an expire date of 1000 gives 0 and the friend is excluded.
					long num3 = UserManager.instance.GetCommandTime() - current.iUseOffExpireDate;
					if (num3 > 0L)
					{
						FriendManager.TotalFriendHeroInfo totalFriendHeroInfo = new FriendManager.TotalFriendHeroInfo();
						totalFriendHeroInfo.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.FRIEND;
						totalFriendHeroInfo.m_FriendList = current;
						list.Add(totalFriendHeroInfo);
					}
				}
			}
			foreach (ArmyManager.AdventurerDto current2 in adventurerList)
			{
				// The cap counts friends already added, so a full friend list leaves no room for
				// adventurers.
				if (list.Count < SettingManager.instance.m_iMaxFriendCnt)
				{
					FriendManager.TotalFriendHeroInfo totalFriendHeroInfo2 = new FriendManager.TotalFriendHeroInfo();
					totalFriendHeroInfo2.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.ADVENTURE;
					totalFriendHeroInfo2.m_AdventurerList = current2;
					list.Add(totalFriendHeroInfo2);
				}
			}
		}
		else
		{
			List<FriendManager.FriendDto> friendList2 = FriendManager.instance.GetFriendList();
			friendList2.Sort(new Comparison<FriendManager.FriendDto>(SortingManager.instance.FriendSort.Compare));
			List<ArmyManager.AdventurerDto> adventurerList2 = ArmyManager.instance.GetAdventurerList();
			adventurerList2.Sort(new Comparison<ArmyManager.AdventurerDto>(SortingManager.instance.AdvenFriendSort.Compare));
			foreach (ArmyManager.AdventurerDto current3 in adventurerList2)
			{
				// Adventurers come first in this branch, so the cap is checked against adventurers
				// only, and the friends added afterwards can push the total past m_iMaxFriendCnt.
				if (list.Count < SettingManager.instance.m_iMaxFriendCnt)
				{
					FriendManager.TotalFriendHeroInfo totalFriendHeroInfo3 = new FriendManager.TotalFriendHeroInfo();
					totalFriendHeroInfo3.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.ADVENTURE;
					totalFriendHeroInfo3.m_AdventurerList = current3;
					list.Add(totalFriendHeroInfo3);
				}
			}
			foreach (FriendManager.FriendDto current4 in friendList2)
			{
				if (!current4.bOwner)
				{
					long num6 = UserManager.instance.GetCommandTime() - current4.iUseOffExpireDate;
					if (num6 > 0L)
					{
						FriendManager.TotalFriendHeroInfo totalFriendHeroInfo4 = new FriendManager.TotalFriendHeroInfo();
						totalFriendHeroInfo4.m_Unit_Type = ArmyManager.UNIT_ALLY_TYPE.FRIEND;
						totalFriendHeroInfo4.m_FriendList = current4;
						list.Add(totalFriendHeroInfo4);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Stores both references as given. GetFriendInviteCount and GetInviteRewardList return these
	/// same objects.
	/// </summary>
	public void SetInviteInfo(FriendManager.InviteDto invite, List<FriendManager.InviteRewardDto> inviteReward_list)
	{
		this.m_invite = invite;
		this.m_invitedReward_list = inviteReward_list;
	}

	public void SetInviteSuccessRewardInfo(List<TreasureManager.RewardDto> reward_list)
	{
		this.m_reward_list = reward_list;
	}

	public List<TreasureManager.RewardDto> GetInviteSuccessRewardList()
	{
		return this.m_reward_list;
	}

	public FriendManager.InviteDto GetFriendInviteCount()
	{
		return this.m_invite;
	}

	public List<FriendManager.InviteRewardDto> GetInviteRewardList()
	{
		return this.m_invitedReward_list;
	}

	public void SetInviteFriendList(List<FriendManager.InviteFriendDto> invitedFriend_list)
	{
		this.m_invitedFriend_list = invitedFriend_list;
	}

	public List<FriendManager.InviteFriendDto> GetFriendInviteList()
	{
		return this.m_invitedFriend_list;
	}

	public void SetInviteSuccessList(List<InvFriendPacket.InviteInfo> listInviteInfo)
	{
		this.m_invite_Success_list = listInviteInfo;
	}

	public List<InvFriendPacket.InviteInfo> GetInviteSuccessList()
	{
		return this.m_invite_Success_list;
	}

	/// <summary>
	/// Adds each ticked entry to the invited list with only its social uid set. The invite type
	/// stays at the enum's first member, hub, and the expire date stays 0. The ticked list is then
	/// emptied, so calling this twice in a row adds nothing the second time.
	/// </summary>
	public void SetInviteFriendPlusList()
	{
		List<C2SHub2Manager.FriendDataInfo> addCheckFriendList = FriendManager.instance.GetAddCheckFriendList();
		for (int i = 0; i < addCheckFriendList.Count; i++)
		{
			FriendManager.InviteFriendDto inviteFriendDto = new FriendManager.InviteFriendDto();
			inviteFriendDto.szInviteFriendUid = addCheckFriendList[i].strSocialUID;
			this.m_invitedFriend_list.Add(inviteFriendDto);
		}
		FriendManager.instance.ClearCheckFriendList();
	}

	/// <summary>
	/// Toggles UserInfo in the ticked list by strSocialUID. It returns true when the entry was
	/// added and false when it was removed. If several entries matched, only the last match is
	/// removed. The invite button and label are then recolored: green with white text while
	/// anything is ticked, and grey with black text when the list is empty.
	/// </summary>
	public bool SetAddFriendCheck(C2SHub2Manager.FriendDataInfo UserInfo)
	{
		int num = 0;
		bool flag = false;
		for (int i = 0; i < this.m_AddCheckFriendList.Count; i++)
		{
			if (this.m_AddCheckFriendList[i].strSocialUID == UserInfo.strSocialUID)
			{
				num = i;
				flag = true;
			}
		}
		if (flag)
		{
			this.m_AddCheckFriendList.RemoveAt(num);
		}
		else
		{
			this.m_AddCheckFriendList.Add(UserInfo);
		}
		if (this.m_AddCheckFriendList.Count > 0)
		{
			if (this.m_Friend_Invite_Button != null)
			{
				this.m_Friend_Invite_Button.GetComponent<UISlicedSprite>().color = new Color(0f, 1f, 0.007f);
			}
			if (this.m_Friend_Invite_Text != null)
			{
				this.m_Friend_Invite_Text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			if (this.m_Friend_Invite_Button != null)
			{
				this.m_Friend_Invite_Button.GetComponent<UISlicedSprite>().color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (this.m_Friend_Invite_Text != null)
			{
				this.m_Friend_Invite_Text.GetComponent<UILabel>().color = new Color(0f, 0f, 0f);
			}
		}
		return !flag;
	}

	public List<C2SHub2Manager.FriendDataInfo> GetAddCheckFriendList()
	{
		return this.m_AddCheckFriendList;
	}

	public void ClearCheckFriendList()
	{
		this.m_AddCheckFriendList.Clear();
	}

	public void SetFriendSorting(bool bSorting)
	{
		this.m_bFriend_Sorting = bSorting;
	}

	public bool GetFriendSorting()
	{
		return this.m_bFriend_Sorting;
	}

	/// <summary>
	/// Used by no member shown in this class.
	/// </summary>
	public enum Friend_Tab
	{
		ALLIANCE_1_TAB,
		FRIEND_2_TAB,
		BATTLE_LOG_3_TAB,
		POST_4_TAB
	}

	/// <summary>
	/// Order matters: ViewFriend_Scroll pairs each tab by position with z_back1 to z_back4 and
	/// _Title1 to _Title4.
	/// </summary>
	public enum FRIEND_TAB_NEW
	{
		TAB_1_MY_FRIEND,
		TAB_2_INVITE_FRIEND,
		TAB_3_FIND_FRIEND,
		TAB_4_OPTION
	}

	/// <summary>
	/// hub is the first member, so an InviteFriendDto created without setting iInviteType reports
	/// hub.
	/// </summary>
	public enum InviteType
	{
		hub,
		facebook,
		sms,
		kakao
	}

	/// <summary>
	/// One friend entry as stored in m_Friend_list. bOwner entries and entries whose
	/// iUseOffExpireDate has not yet passed are left out of GetTotalFriendHeroList.
	/// </summary>
	public class FriendDto
	{
		public long iUserId;

		public int iInflowType;

		public long hub_uid;

		public string szNickname;

		public string szCountry;

		public int iUserLevel;

		public int iLastLoginDateTime;

		public long iUseOffExpireDate;

		public long iBattleOffExpireDate;

		public long iGiftOffExpireDate;

		public int iTrophy;

		public bool bOwner;

		public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();
	}

	/// <summary>
	/// One user from search or recommendation results. The same shape serves m_SearchUser_Info and
	/// m_RecomFriend.
	/// </summary>
	public class SearchUserDto
	{
		public long iUserId;

		public int iInflowType;

		public long hub_uid;

		public string szNickname;

		public string szCountry;

		public int iUserLevel;

		public int iWinCount;

		public int iLoseCount;

		public bool bFriend;
	}

	public class InviteDto
	{
		public int iInviteCount;
	}

	public class InviteRewardDto
	{
		public int iInviteCount;

		public TreasureManager.RewardDto reward = new TreasureManager.RewardDto();
	}

	/// <summary>
	/// Invited social contact. Entries created by SetInviteFriendPlusList set only
	/// szInviteFriendUid.
	/// </summary>
	public class InviteFriendDto
	{
		public FriendManager.InviteType iInviteType;

		public string szInviteFriendUid;

		public long iInviteOffExpireDate;
	}

	public class BattleSocialPointDto
	{
		public int iFriendBattleCount;

		public int iFriendBattleWinCount;

		public int iFriendBattleLoseCount;

		public int iUsedCount;

		public int iFriendshipPoint;

		public int iTrophy;
	}

	/// <summary>
	/// Detail data for the friend popups. The popup methods open a popup only when iUserId is
	/// positive. The strings, unit and lists start non-null, so a partly filled instance can still
	/// be displayed.
	/// </summary>
	public class Friend_Detail_Info
	{
		public long iUserId;

		public int iUserLevel;

		public int iInflowType;

		public long hub_uid;

		public string szNickname = string.Empty;

		public string szCountry = string.Empty;

		public ArmyManager.UnitDto UnitInfo = new ArmyManager.UnitDto();

		public int iHighestWinningPointInArena;

		public int iWinCountInArena;

		public int iLoseCountInArena;

		public List<BattleManager.EnemyItemDto> enemyItem_list = new List<BattleManager.EnemyItemDto>();

		public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();

		public bool bFriend;

		public long lMailID;
	}

	/// <summary>
	/// One row of GetTotalFriendHeroList. m_Unit_Type tells which of the two payload fields was
	/// set. The other field keeps its default new object rather than null.
	/// </summary>
	public class TotalFriendHeroInfo
	{
		public ArmyManager.UNIT_ALLY_TYPE m_Unit_Type;

		public FriendManager.FriendDto m_FriendList = new FriendManager.FriendDto();

		public ArmyManager.AdventurerDto m_AdventurerList = new ArmyManager.AdventurerDto();
	}
}
