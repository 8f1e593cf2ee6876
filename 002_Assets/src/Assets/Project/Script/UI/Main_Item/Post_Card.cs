/*
 * Fills one mail row of the mailbox UI from a MailManager.MailDto. A caller passes the mail to
 * SetPostPresentInfo, which stores it and runs Post_Card_Setting. Post_Card_Setting sets the
 * sender image and flag, then picks a layout. Mail type 1 gets the friend-request frame with
 * accept and reject buttons. Other mails get the present frame when their log-table row has
 * message type 1 or 4. That frame shows one reward widget and a localized text, which
 * GetRewardTitle and GetRewardName help build from semicolon-separated mail parameters.
 */
using UnityEngine;
using System;


/// <summary>
/// Every widget is an inspector-assigned GameObject that Post_Card_Setting only toggles or
/// relabels, so a reused card keeps any state a branch does not reset.
/// </summary>
public class Post_Card : MonoBehaviour {
	public GameObject m_Post_Frame;

	// 수락, 거절
	public GameObject m_Post_Bt_YES;
	public GameObject m_Post_Bt_NO;

	public GameObject m_Post_Bt_Delete;

	public GameObject m_Post_Img;			// 이미지
	public GameObject m_Post_Flag;				// 국기
	public GameObject m_Post_Flag_Image;		// 국기 Image
	public GameObject m_Post_Time;
	public GameObject m_Post_Log;

	/// <summary>
	/// Holds the last mail passed to SetPostPresentInfo; the buttons get their own reference to the
	/// same object through their setters.
	/// </summary>
	public MailManager.MailDto m_MailInfo = new MailManager.MailDto();

	// 선물 오브젝트
	public GameObject m_Post_Present_Frame;

	// 재화
	public GameObject m_Post_Present_Gem;
	public GameObject m_Post_Present_Gem_Text;
	public GameObject m_Post_Present_Mana;
	public GameObject m_Post_Present_Mana_Text;
	public GameObject m_Post_Present_Coin;
	public GameObject m_Post_Present_Coin_Text;
	public GameObject m_Post_Present_EXP;
	public GameObject m_Post_Present_EXP_Text;
	public GameObject m_Post_Present_FP;
	public GameObject m_Post_Present_FP_Text;
	public GameObject m_Post_Present_Coupon;
	public GameObject m_Post_Present_Coupon_Text;
	public GameObject m_Post_Present_Honor;
	public GameObject m_Post_Present_Honor_Text;

	// 아이템
	public GameObject m_Post_Item;
	// 아이템 CASE
	public GameObject m_Post_Item_Case1;
	public GameObject m_Post_Item_Case2;
	public GameObject m_Post_Item_Case3;
	public GameObject m_Post_Item_Case4;
	public GameObject m_Post_Item_Case5;
	public GameObject m_Post_Item_Case6;

	public GameObject m_Post_Item_Img;
	public GameObject m_Post_Item_Level_Frame;
	public GameObject m_Post_Item_Level_Text;
	
	// 유닛
	public GameObject m_Post_Unit;
	public GameObject m_Post_Unit_Case1;
	public GameObject m_Post_Unit_Case2;
	public GameObject m_Post_Unit_Case3;
	public GameObject m_Post_Unit_Case4;
	public GameObject m_Post_Unit_Case5;
	public GameObject m_Post_Unit_Grade_Star;
	public GameObject m_Post_Unit_Grade_Star_Blank;
	public GameObject m_Post_Unit_Level;
	public GameObject m_Post_Unit_Attribute;
	public GameObject m_Post_Unit_Img;

	// 유저 정보 팝업
	public GameObject m_Post_Info;

	// 선물관리에서 사용하는 정보
	public GameObject m_Post_Present_Item;
	public GameObject m_Post_Present_Unit;

	public GameObject m_Post_Present_Item_Img;
	public GameObject m_Post_Present_Unit_Img;

	/// <summary>
	/// Receives the mail in the present layout; its label is set to the localized social-accept
	/// key.
	/// </summary>
	public GameObject m_Accept_Button;				// 수락 및 수령 버튼
	public GameObject m_Accept_Button_Text;

	/// <summary>
	/// Not touched by Post_Card_Setting; only kept as an inspector reference.
	/// </summary>
	public GameObject m_Accept_Send_Button;			// 친구 선물 관리에서 보내기 버튼

	public GameObject m_Title;		
	public GameObject m_Time;
	public GameObject m_Log;


	/// <summary>
	/// Stores the mail first and then builds the card from the stored copy, so m_MailInfo always
	/// matches what is on screen after the call.
	/// </summary>
	public void SetPostPresentInfo(MailManager.MailDto mail_info)
	{
		m_MailInfo = mail_info;
		
		Post_Card_Setting(m_MailInfo);
	}

	/// <summary>
	/// Chooses the layout from iMailType and the log-table row looked up by that type. Mail type 1
	/// takes the friend-request branch. Otherwise the present frame is drawn only for message type
	/// 1 or 4, and for any other message type the frames keep their previous state.
	/// </summary>
	void Post_Card_Setting(MailManager.MailDto Mail_info)
	{
		// The sender's picture is requested for every mail type, before the layout is chosen.
		ImageStreamManager.instance.SetFriendImage(m_Post_Img, Mail_info.iFromUserHubUid, Mail_info.iFromUserInflowType);

		// With no country code the flag image is left unchanged rather than cleared.
		if(Mail_info.szFromUserCountry != null)
		ImageStreamManager.instance.SetFlagImage(m_Post_Flag_Image, Mail_info.szFromUserCountry);

		// The log-string row is keyed by the mail type itself, so each mail type has its own
		// title, text template and message type.
		LogStringTable tLogStringTable = TableManager.instance.GetLogStringTableOnStaticId(Mail_info.iMailType);
		// Mail type 1 is the friend-request layout: it hides the present frame and shows the plain
		// post frame.
		if (Mail_info.iMailType == 1)
		{
			m_Post_Frame.gameObject.SetActive(true);
			m_Post_Present_Frame.gameObject.SetActive(false);

			m_Post_Bt_YES.gameObject.SetActive(true);
			// Both reply buttons share the same mail and differ only in the function type they are
			// given, accept here and reject below.
			m_Post_Bt_YES.GetComponent<Post_Read_Button>().MailInfoSetting(Mail_info);
			m_Post_Bt_YES.GetComponent<Post_Read_Button>().Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE.FRIEND_ACCEPT);
	
			m_Post_Bt_NO.gameObject.SetActive(true);
			m_Post_Bt_NO.GetComponent<Post_Read_Button>().MailInfoSetting(Mail_info);
			m_Post_Bt_NO.GetComponent<Post_Read_Button>().Mail_Func_Type_Setting(MailFucPacket.MAIL_FUNC_TYPE.FRIEND_REJECT);
			// The delete button is given the mail but is not activated here, so its visibility
			// comes from the prefab.
			m_Post_Bt_Delete.GetComponent<Friend_Battle_Delete_Button>().MailInfoSetting(Mail_info);

			m_Post_Info.gameObject.SetActive(true);
			// The profile popup is set up with the sender id, the view-mode flag false and the
			// mail id, so it can act on this request.
			m_Post_Info.GetComponent<Friend_Info_Controller>().SetFriendUserID(Mail_info.iFromUserId);
			m_Post_Info.GetComponent<Friend_Info_Controller>().SetViewMode(false);
			m_Post_Info.GetComponent<Friend_Info_Controller>().SetMailID(Mail_info.iMailId);

			// x - 2x equals -x, so send_time is command time minus receive time. For example, a
			// receive time of 1000 and a command time of 1600 give x = -600, and -600 - (-1200) =
			// 600 seconds ago.
			int send_time = (int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) - ((int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) * 2);
			m_Post_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_BeforeString_Setting(send_time);
			LocalizeManager.instance.SetLaocalizeFont(m_Post_Time.gameObject);

			string szText = string.Empty;
			// 타입에 따라 로그TEXT를 달리 사용
			if (Mail_info.iMailType == 1)
			{
				// The table text is a format string whose {0} is filled with the mail's raw
				// parameter.
				szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
			}
			
			m_Post_Log.GetComponent<UILabel>().text = szText;
			LocalizeManager.instance.SetLaocalizeFont(m_Post_Log.gameObject);
		}
		else
		{
			// Message type 1 means a composed message built from the mail parameters; type 4 uses
			// the table text as it is (see the final else below).
			if (tLogStringTable.iMsgType == 1 || tLogStringTable.iMsgType == 4)
			{
				m_Post_Frame.gameObject.SetActive(false);
				m_Post_Present_Frame.gameObject.SetActive(true);

				// All reward widgets are hidden first, so only the one matching iRewardType ends
				// up visible even when the card is reused for another mail.
				m_Post_Present_Gem.gameObject.SetActive(false);
				m_Post_Present_Mana.gameObject.SetActive(false);
				m_Post_Present_Coin.gameObject.SetActive(false);
				m_Post_Present_EXP.gameObject.SetActive(false);
				m_Post_Present_Item.gameObject.SetActive(false);
				m_Post_Present_Unit.gameObject.SetActive(false);
				m_Post_Present_Coupon.gameObject.SetActive(false);
				m_Post_Present_FP.gameObject.SetActive(false);
				m_Post_Present_Honor.gameObject.SetActive(false);

				// 기본 재화 형태 체크
				if (Mail_info.reward.iRewardType == 1)
				{
					// Reward types 1–4 are coin, gem, mana and exp, each shown as "+amount" from
					// its own field of the reward.
					m_Post_Present_Coin.gameObject.SetActive(true);
					m_Post_Present_Coin_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iCoin.ToString();
				}

				if (Mail_info.reward.iRewardType == 2)
				{
					m_Post_Present_Gem.gameObject.SetActive(true);
					m_Post_Present_Gem_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iGem.ToString();
				}

				if (Mail_info.reward.iRewardType == 3)
				{
					m_Post_Present_Mana.gameObject.SetActive(true);
					m_Post_Present_Mana_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iMana.ToString();
				}

				if (Mail_info.reward.iRewardType == 4)
				{
					m_Post_Present_EXP.gameObject.SetActive(true);
					m_Post_Present_EXP_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iExp.ToString();
				}

				// Type 12 shows the honor widget but reads its amount from iTrophy.
				if (Mail_info.reward.iRewardType == 12)
				{
					m_Post_Present_Honor.gameObject.SetActive(true);
					m_Post_Present_Honor_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iTrophy.ToString();

				}

				// 아이템 체크
				if (Mail_info.reward.iRewardType == 20)
				{
					// Type 20 is an item reward; its static id decides which table supplies the
					// rank and image.
					m_Post_Present_Item.gameObject.SetActive(true);

					int iRankRegrade = 0;
					
					// 신규 드랍테이블
					if (Mail_info.reward.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
					{
						// Ids above the setting's m_ItemCutNumber come from the drop-item cache,
						// which also carries a level, shown as "@" plus the level.
						ItemManager.DropItemTable dropitempart = ItemManager.instance.FindDropItemCacheInfo(Mail_info.reward.item.iStaticItemId);

						iRankRegrade = dropitempart.iItemRank;

						// 이미지
						ItemManager.instance.SetItemImage(m_Post_Item_Img.transform, Mail_info.reward.item.iStaticItemId, -10);
						// 레벨이 달려있을 경우 체크
						m_Post_Item_Level_Frame.gameObject.SetActive(true);
						m_Post_Item_Level_Text.GetComponent<UILabel>().text = "@" + dropitempart.iLevel.ToString();
					}
					else
					{
						// Ids at or below the cut number are use items from the static table; they
						// have no level, so the level frame is hidden.
						UseItemTable tUseItemTable = TableManager.instance.GetUseItemTableOnStaticId(Mail_info.reward.item.iStaticItemId);
						iRankRegrade = tUseItemTable.iItemRank;

						// 소모 아이템일경우
						ItemManager.instance.SetUseItemImage(m_Post_Item_Img.transform, Mail_info.reward.item.iStaticItemId, -10);
						// 아이템의 레벨정보가 없을경우 레벨프레임 제거
						m_Post_Item_Level_Frame.gameObject.SetActive(false);
					}

					// 보상타입이 아이템일경우 카운트를 달아준다
					m_Post_Item.gameObject.SetActive(true);

					// Six rank frames are reset and at most one is shown; a rank outside 1–6
					// leaves every frame hidden.
					m_Post_Item_Case1.gameObject.SetActive(false);
					m_Post_Item_Case2.gameObject.SetActive(false);
					m_Post_Item_Case3.gameObject.SetActive(false);
					m_Post_Item_Case4.gameObject.SetActive(false);
					m_Post_Item_Case5.gameObject.SetActive(false);
					m_Post_Item_Case6.gameObject.SetActive(false);

					if (iRankRegrade == 1)
					{
						m_Post_Item_Case1.gameObject.SetActive(true);
					}
					else if (iRankRegrade == 2)
					{
						m_Post_Item_Case2.gameObject.SetActive(true);
					}
					else if (iRankRegrade == 3)
					{
						m_Post_Item_Case3.gameObject.SetActive(true);
					}
					else if (iRankRegrade == 4)
					{
						m_Post_Item_Case4.gameObject.SetActive(true);
					}
					else if (iRankRegrade == 5)
					{
						m_Post_Item_Case5.gameObject.SetActive(true);
					}
					else if (iRankRegrade == 6)
					{
						m_Post_Item_Case6.gameObject.SetActive(true);
					}
				}

				// 유닛 체크
				if (Mail_info.reward.iRewardType == 21)
				{
					// Type 21 is a unit reward; the five frame-colour cases are reset before one
					// is chosen from the unit table.
					m_Post_Present_Unit.gameObject.SetActive(true);

					m_Post_Unit_Case1.gameObject.SetActive(false);
					m_Post_Unit_Case2.gameObject.SetActive(false);
					m_Post_Unit_Case3.gameObject.SetActive(false);
					m_Post_Unit_Case4.gameObject.SetActive(false);
					m_Post_Unit_Case5.gameObject.SetActive(false);

					// 유닛 정보 가져오기
					UnitTable tUnitTable = TableManager.instance.GetUnitTableOnStaticId(Mail_info.reward.unit.iStaticUnitId);
			
					// 유닛 정보 입력
					m_Post_Unit_Level.GetComponent<UILabel>().text = Mail_info.reward.unit.iUnitNumber.ToString() + "&";
					
					// The image is keyed by the table row's iID, while the label shows the
					// reward's unit count followed by "&".
					ArmyManager.instance.SetUnitImage(m_Post_Unit_Img.transform, tUnitTable.iID);

					// 유닛 앞 테두리 색상 체크
					if (tUnitTable.iFrameColor == 1)
					{
						m_Post_Unit_Case1.gameObject.SetActive(true);
					}
					else if (tUnitTable.iFrameColor == 2)
					{
						m_Post_Unit_Case2.gameObject.SetActive(true);
					}
					else if (tUnitTable.iFrameColor == 3)
					{
						m_Post_Unit_Case3.gameObject.SetActive(true);
					}
					else if (tUnitTable.iFrameColor == 4)
					{
						m_Post_Unit_Case4.gameObject.SetActive(true);
					}
					else if (tUnitTable.iFrameColor == 5)
					{
						m_Post_Unit_Case5.gameObject.SetActive(true);
					}

					// 유닛 타입 체크 하기
					Transform[] UnitAttributeAllObject = m_Post_Unit_Attribute.GetComponentsInChildren<Transform>(true);

					// Among the children named icon_attribute0 to icon_attribute4, species type n
					// shows icon_attribute(n-1) and hides the other four. For example, species 3
					// leaves only icon_attribute2 active. A species outside 1–5 changes nothing.
					foreach (Transform trans in UnitAttributeAllObject)
					{
						if (tUnitTable.iSpeciesType == 1)
						{
							if (trans.name == "icon_attribute0")
							{
								trans.gameObject.SetActive(true);
							}

							if (trans.name == "icon_attribute1")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute2")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute3")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute4")
							{
								trans.gameObject.SetActive(false);
							}
						}
						else if (tUnitTable.iSpeciesType == 2)
						{
							if (trans.name == "icon_attribute0")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute1")
							{
								trans.gameObject.SetActive(true);
							}

							if (trans.name == "icon_attribute2")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute3")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute4")
							{
								trans.gameObject.SetActive(false);
							}
						}
						else if (tUnitTable.iSpeciesType == 3)
						{
							if (trans.name == "icon_attribute0")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute1")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute2")
							{
								trans.gameObject.SetActive(true);
							}

							if (trans.name == "icon_attribute3")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute4")
							{
								trans.gameObject.SetActive(false);
							}
						}
						else if (tUnitTable.iSpeciesType == 4)
						{
							if (trans.name == "icon_attribute0")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute1")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute2")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute3")
							{
								trans.gameObject.SetActive(true);
							}

							if (trans.name == "icon_attribute4")
							{
								trans.gameObject.SetActive(false);
							}
						}
						else if (tUnitTable.iSpeciesType == 5)
						{
							if (trans.name == "icon_attribute0")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute1")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute2")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute3")
							{
								trans.gameObject.SetActive(false);
							}

							if (trans.name == "icon_attribute4")
							{
								trans.gameObject.SetActive(true);
							}
						}
					}

					// 유닛 그레이드 체크
					Transform[] UnitGradeAllObject = m_Post_Unit_Grade_Star.GetComponentsInChildren<Transform>(true);

					// The search includes inactive children because of the true argument, so stars
					// hidden by a previous mail can be shown again.
					foreach (Transform trans in UnitGradeAllObject)
					{
						// 유닛 테이블의 정보를 기준으로 활성화
						if (trans.name == "Grade_star")
						{
							// GetComponentsInChildren also returns the Grade_star transform
							// itself; it matches no grade_star_ name and is skipped.
							Transform[] StarOrnotObject = trans.gameObject.GetComponentsInChildren<Transform>(true);

							foreach (Transform starTrans in StarOrnotObject)
							{
								// Names grade_star_0 to grade_star_10 are checked, and only the
								// one equal to iHeroGrade is active. For example, grade 3 shows
								// only grade_star_3, and a grade above 10 hides them all.
								for (int i = 0; i < 11; i++)
								{

									if (starTrans.name == "grade_star_" + i.ToString())
									{

										if (i == tUnitTable.iHeroGrade)
										{
											starTrans.gameObject.SetActive(true);
										}
										else
										{
											starTrans.gameObject.SetActive(false);
										}
									}
								}
							}
						}
					}

					// 유닛 최대 그레이드 체크
					Transform[] UnitGradeBlankAllObject = m_Post_Unit_Grade_Star_Blank.GetComponentsInChildren<Transform>(true);

					// The blank stars mark the maximum grade the same way, using iHeroGradeMax
					// under the Grade_star_blank child.
					foreach (Transform trans in UnitGradeBlankAllObject)
					{
						// 유닛 테이블의 정보를 기준으로 활성화

						if (trans.name == "Grade_star_blank")
						{
							Transform[] StarOrnotObject = trans.gameObject.GetComponentsInChildren<Transform>(true);

							foreach (Transform starTrans in StarOrnotObject)
							{
								for (int i = 0; i < 11; i++)
								{
									if (starTrans.name == "grade_star_" + i.ToString())
									{
										if (i == tUnitTable.iHeroGradeMax)
										{
											starTrans.gameObject.SetActive(true);
										}
										else
										{
											starTrans.gameObject.SetActive(false);
										}
									}
								}
							}
						}
					}
				}

				// 선물 종류 추가 체크
				if (Mail_info.reward.iRewardType == 11)
				{
					// Type 11 is friendship points and type 10 is coupons, each with its own
					// "+amount" label.
					m_Post_Present_FP.gameObject.SetActive(true);
					m_Post_Present_FP_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iFriendshipPoint.ToString();
				}

				if (Mail_info.reward.iRewardType == 10)
				{
					m_Post_Present_Coupon.gameObject.SetActive(true);
					m_Post_Present_Coupon_Text.GetComponent<UILabel>().text = "+" + Mail_info.reward.iCoupon.ToString();
				}

				// 메시지 타이틀 입력
				m_Title.GetComponent<UILabel>().text = tLogStringTable.iRewardTitle;
				// The table's reward title is the default; mail type 0 below overwrites it from
				// the mail parameters.
				LocalizeManager.instance.SetLaocalizeFont(m_Title.gameObject);

				// szText stays empty when a message-type-1 mail has a mail type not listed below.
				string szText = string.Empty;

				// 메시지 타입일 경우
				if (tLogStringTable.iMsgType == 1)
				{
					// Mail type 0 carries its own title and body as "title;body", so the parameter
					// must contain at least one ';' for index 1 to exist.
					if (Mail_info.iMailType == 0)
					{
						string[] szParam = Mail_info.szParam.Split(';');
						m_Title.GetComponent<UILabel>().text = szParam[0].ToString();
						szText = szParam[1].ToString();
					}

					if (Mail_info.iMailType == 2)
					{
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szNickname);
					}

					if (Mail_info.iMailType == 3)
					{
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
					}

					if (Mail_info.iMailType == 4)
					{
						// Mail types 4, 8 and 9 expect "name;code;amount". The code's first letter
						// picks the reward kind, so "g;50" becomes the localized gem name and 50,
						// filling {0}, {1} and {2}.
						string[] szParam = Mail_info.szParam.Split(';');
						string szTitleName = GetRewardTitle(szParam[1]);
						string szTitleIndex = GetRewardName(szParam[1], szParam[2]);
						szText = string.Format(tLogStringTable.iLogText, szParam[0], szTitleName, szTitleIndex);
					}

					if (Mail_info.iMailType == 5)
					{
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
					}

					if (Mail_info.iMailType == 6)
					{
						string[] szParam = Mail_info.szParam.Split(';');
						// Mail type 6 expects "arenaId;value"; the numeric id is looked up in the
						// arena table and its name fills {0}, with the value in {1}.
						ArenaTable tarenatable = TableManager.instance.GetArenaTableOnStaticID(System.Convert.ToInt32(szParam[0]));
						szText = string.Format(tLogStringTable.iLogText, tarenatable.szArenaName, szParam[1]);
					}

					if (Mail_info.iMailType == 7)
					{
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
					}

					if (Mail_info.iMailType == 8)
					{
						string[] szParam = Mail_info.szParam.Split(';');
						string szTitleName = GetRewardTitle(szParam[1]);
						string szTitleIndex = GetRewardName(szParam[1], szParam[2]);
						szText = string.Format(tLogStringTable.iLogText, szParam[0], szTitleName, szTitleIndex);
					}

					if (Mail_info.iMailType == 9)
					{
						string[] szParam = Mail_info.szParam.Split(';');

						string szTitleName = GetRewardTitle(szParam[1]);
						string szTitleIndex = GetRewardName(szParam[1], szParam[2]);
						szText = string.Format(tLogStringTable.iLogText, szParam[0], szTitleName, szTitleIndex);
					}

					if (Mail_info.iMailType == 10)
					{
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
					}

					if (Mail_info.iMailType == 11)
					{
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
					}

					if (Mail_info.iMailType == 12 || Mail_info.iMailType == 13)
					{  // MAIL_TYPE.ACCEPT || MAIL_TYPE.REJECT
						// These mail types show the table text with no parameters substituted.
						szText = tLogStringTable.iLogText;
					}

					if (Mail_info.iMailType == 14 || Mail_info.iMailType == 18)
					{  // MAIL_TYPE.PROMOTION :  프로모션 코드에서 사용 중
						szText = string.Format(tLogStringTable.iLogText, Mail_info.szParam);
					}

					if (Mail_info.iMailType == 15 || Mail_info.iMailType == 16 ||
						Mail_info.iMailType == 17 || Mail_info.iMailType == 19)
					{  // MAIL_TYPE.TIME_ATTACK || MAIL_TYPE.TIME_ATTACK_ARENA || MAIL_TYPE.GACHA || MAIL_TYPE.INFINITE_TOWER:
						szText = tLogStringTable.iLogText;
					}

					if (Mail_info.iMailType == 20)
					{
						// The whole parameter is parsed as an integer collection index and used
						// directly as a key into the collection table map.
						int collIndex = Convert.ToInt32(Mail_info.szParam);
						CollectionTable collTable = TableManager.instance.GetCollectionTableMap()[collIndex];
						szText = string.Format(tLogStringTable.iLogText, collTable.szType);
					}
				}
				else
				{
					// Message type 4 reaches here and shows the log text unformatted.
					szText = tLogStringTable.iLogText;
				}

				m_Log.GetComponent<UILabel>().text = szText;
				LocalizeManager.instance.SetLaocalizeFont(m_Log.gameObject);

				// Same elapsed-time derivation as in the friend-request branch: the result is
				// command time minus receive time.
				int send_time = (int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) - ((int)(Mail_info.iReceiveTime - UserManager.instance.GetCommandTime()) * 2);
				m_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_BeforeString_Setting(send_time);
				LocalizeManager.instance.SetLaocalizeFont(m_Time.gameObject);

				// The accept button gets the mail so it can claim this present; the button label
				// is set by localization key rather than literal text.
				m_Accept_Button.GetComponent<Friend_Present_Get_Button>().SetMailInfo(Mail_info);
				LocalizeManager.instance.SetLocalTextKey(m_Accept_Button_Text.gameObject, String_Define.T_String.TB_SOCIAL_ACCEPT);
			}
		}
	}

	/// <summary>
	/// Maps a whole code string to a localized currency name. Only the single letters c, g, m, e,
	/// p, f and h map to names, and "b" gives the literal "JEWEL". Item and unit codes such as
	/// "i1005" match nothing and return an empty string.
	/// </summary>
	public string GetRewardTitle(string sztext)
	{
		string timelog = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_HONORPOINT);
		string returnstring = string.Empty;

		// Each check compares the full string, so "c" matches but "c1" does not.
		if (sztext == "c")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN);
		}
		if (sztext == "g")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
		}
		if (sztext == "m")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA);
		}
		if (sztext == "e")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_QUEST_REWARD_EXP);
		}
		if (sztext == "p")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON);
		}
		if (sztext == "f")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT);
		}
		if (sztext == "h")
		{
			returnstring = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_HONORPOINT);
		}
		if (sztext == "b")
		{
			// "b" is not localized; the literal JEWEL is returned in every language.
			returnstring = "JEWEL";
		}

		return returnstring;
	}

	/// <summary>
	/// Returns what the second format slot shows: the amount itself for currencies, or the table
	/// name for items and units. The kind is taken from the first letter of szTitle.
	/// </summary>
	public string GetRewardName(string szTitle, string szIndex)
	{
		// Substring(0, 1) takes the first letter, so szTitle must be at least one character long.
		string szText = szTitle.ToString().Substring(0, 1);
		
		string returnstring = string.Empty; ;
		
		if (szText == "c")
		{
			returnstring = szIndex;
		}
		
		if (szText == "g")
		{
			returnstring = szIndex;
		}

		if (szText == "m")
		{
			returnstring = szIndex;
		}
		if (szText == "e")
		{
			returnstring = szIndex;
		}
		if (szText == "p")
		{
			returnstring = szIndex;
		}
		if (szText == "f")
		{
			returnstring = szIndex;
		}
		if (szText == "h")
		{
			returnstring = szIndex;
		}
		if (szText == "i")
		{
			// For "i" and "u" codes, everything after the first letter is parsed as the static id.
			// For example, "i1005" gives 1005 and "u42" gives 42.
			int sublength = szTitle.ToString().Length;
			int charAsInt = System.Convert.ToInt32(szTitle.ToString().Substring(1, sublength - 1));
			int staticItemID = System.Convert.ToInt32(charAsInt);

			// The same cut-number split as in the card: larger ids are drop items from the cache,
			// the rest are use items from the static table.
			if (staticItemID > SettingManager.instance.m_ItemCutNumber)
			{
				ItemManager.DropItemTable tdropitem = ItemManager.instance.FindDropItemCacheInfo(staticItemID);
				returnstring = tdropitem.szName;
			}
			else
			{
				UseItemTable tUseItemTable = TableManager.instance.GetUseItemTableOnStaticId(staticItemID);
				returnstring = tUseItemTable.szName;
			}
		}
		if (szText == "u")
		{
			int sublength = szTitle.ToString().Length;
			int charAsInt = System.Convert.ToInt32(szTitle.ToString().Substring(1, sublength - 1));
			int staticUnitID = System.Convert.ToInt32(charAsInt);

			UnitTable tunittable = TableManager.instance.GetUnitTableOnStaticId(staticUnitID);
			returnstring = tunittable.szName;
		}
		// Unlike the letter checks above, this compares the whole title, so only exactly "b" gives
		// JEWEL.
		if (szTitle == "b")
		{
			returnstring = "JEWEL";
		}
		// Unknown kinds return an empty string, which leaves that format slot blank.
		return returnstring;
	}
}
