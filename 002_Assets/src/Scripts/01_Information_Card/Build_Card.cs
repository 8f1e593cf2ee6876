/*
 * Fills one building purchase card from a build table row. SetBuildInfo looks up the row and
 * records the player's level, coins and gems, then Building_Card_Setting writes the name and
 * price, spawns a still copy of the building model and a card back, and picks the status label by
 * building type. Those type branches clear NotSaleText when the card is locked or maxed, and
 * SetEventTag runs last with that flag to add an event badge. Both private methods read
 * m_findBuildInfo, so SetBuildInfo must run first.
 */
using UnityEngine;

public class Build_Card : MonoBehaviour {

	public GameObject	m_Build_Name;

	public GameObject	m_Build_Img_1;
	public GameObject	m_Build_Img_2;
	public GameObject	m_Build_Img_3;

	public GameObject	m_Build_Price;
	public GameObject	m_Build_Price_Text;
	public GameObject	m_Build_Coin;
	public GameObject	m_Build_Gem;

	public GameObject   m_Build_Default;

	/// <summary>
	/// Row for the building on this card, set only by SetBuildInfo; every other method reads it
	/// without a null check.
	/// </summary>
	private BuildTable	m_findBuildInfo;

	/// <summary>
	/// Player level, coin and gem values recorded at setup; the card does not update if they change
	/// later.
	/// </summary>
	private int My_Level = 0;
	private int	My_Coin	= 0;
	private int My_Gem	= 0;

	public	void	SetBuildInfo(int Build_Index)
	{
		m_findBuildInfo = TableManager.instance.GetBuildTableOnStaticId(Build_Index);
		My_Level = Game_Ui_Controller.instance.GetLevel();
		My_Coin = Game_Ui_Controller.instance.GetCoin();
		My_Gem = Game_Ui_Controller.instance.GetGem();

		Building_Card_Setting();
	}

	/// <summary>
	/// Adds an event badge only when iEvent is non-zero. Only event 1 with a positive iSaleCost
	/// gets cost text, and only if the player meets iBuildLevel and the caller left NotSaleText
	/// true. The text takes the [FF0000] prefix when gems fall short, e.g. a sale cost of 50 with
	/// 30 gems. Other event-1 sale cases pass null, and every other event passes an empty string.
	/// </summary>
	void SetEventTag( bool NotSaleText = true )
	{
		if ( m_findBuildInfo.iEvent != 0 )
		{
			GameObject obj = Resources.Load("Prefab/UI/Card_object/00_Shopping_hot") as GameObject;

			// If the badge prefab fails to load, the badge is skipped without error.
			if(obj != null)
			{
				GameObject shot = (GameObject)Instantiate(obj, new Vector3(0,0,0.0001f), Quaternion.Euler(0, 0, 0.0001f) );
				shot.SetActive ( true ) ;
				// After parenting, position and scale are copied from the prefab so the badge
				// keeps its layout relative to the card.
				shot.transform.parent = this.gameObject.transform ;
				shot.transform.localPosition = obj.gameObject.transform.localPosition ;
				shot.transform.localScale = obj.gameObject.transform.localScale ;

				if ( m_findBuildInfo.iSaleCost > 0 && m_findBuildInfo.iEvent == 1)
				{
					if ( m_findBuildInfo.iBuildLevel <= My_Level && NotSaleText )
					{
						if ( My_Gem >= m_findBuildInfo.iSaleCost )
						shot.GetComponent <ShoppingHotInfo>().SetCashDeco((ShoppingHotInfo.SHOPTOP)m_findBuildInfo.iEvent, m_findBuildInfo.iSaleCost.ToString() ) ;
						else
						shot.GetComponent <ShoppingHotInfo>().SetCashDeco((ShoppingHotInfo.SHOPTOP)m_findBuildInfo.iEvent, "[FF0000]" +m_findBuildInfo.iSaleCost.ToString() ) ;
					}
					else
					{
						shot.GetComponent <ShoppingHotInfo>().SetCashDeco((ShoppingHotInfo.SHOPTOP)m_findBuildInfo.iEvent, null ) ;
					}
				}
				else
				{
					shot.GetComponent <ShoppingHotInfo>().SetCashDeco((ShoppingHotInfo.SHOPTOP)m_findBuildInfo.iEvent, string.Empty ) ;
				}


			}
		}

	}

	void Building_Card_Setting()
	{

		// Cleared by any branch below that shows a lock or MAX state, so the event badge then
		// leaves out its sale price.
		bool	NotSaleText = true;

		m_Build_Name.GetComponent<UILabel>().text = m_findBuildInfo.szName;

		LocalizeManager.instance.SetLaocalizeFont ( m_Build_Name.gameObject );

		// Coin and gem prices share one label. A cost shows plain when affordable or during event
		// 1, and otherwise with the [FF0000] prefix. If both costs are positive, the gem text
		// overwrites the coin text and both icons end up hidden.
		if(m_findBuildInfo.iBuildCoin > 0)
		{	
			if(My_Coin >= m_findBuildInfo.iBuildCoin || m_findBuildInfo.iEvent == 1)
			{
				m_Build_Price_Text.GetComponent<UILabel>().text = m_findBuildInfo.iBuildCoin.ToString();
			}
			else
			{
				m_Build_Price_Text.GetComponent<UILabel>().text = "[FF0000]" + m_findBuildInfo.iBuildCoin.ToString();
			}
			m_Build_Gem.gameObject.SetActive(false);
		}


		if(m_findBuildInfo.iBuildGem > 0)
		{
			if(My_Gem >= m_findBuildInfo.iBuildGem || m_findBuildInfo.iEvent == 1)
			{
				m_Build_Price_Text.GetComponent<UILabel>().text = m_findBuildInfo.iBuildGem.ToString();
			}
			else
			{
				m_Build_Price_Text.GetComponent<UILabel>().text = "[FF0000]" + m_findBuildInfo.iBuildGem.ToString();
			}
			m_Build_Coin.gameObject.SetActive(false);
		}



		// This only hides the price; the type branches below may also destroy it.
		if(My_Level < m_findBuildInfo.iBuildLevel)
		{
			m_Build_Price.gameObject.SetActive(false);
		}




		// The model copy is used as a still picture: the map and work animation children are
		// destroyed, and animations named ani_1 through ani_9 are stopped. Destroy is deferred to
		// the end of the frame, so the loop over the captured array stays valid.
		GameObject obj = BuildResourceManager.instance.GetBuildResourceDynamic(m_findBuildInfo.iID);


		GameObject Child = (GameObject)Instantiate(obj, new Vector3(0,0,0.0001f), Quaternion.Euler(0, 0, 0.0001f) );

		Transform[]  _childObjs = Child.GetComponentsInChildren<Transform>();
		foreach (Transform child in _childObjs)
		{
			if(child.name == "ani_map")
				Destroy(child.gameObject);

			if(child.name == "ani_work")
				Destroy(child.gameObject);

			for(int i = 1 ; i < 10 ; i++)
			{
				if(child.name == "ani_" + i)
					child.gameObject.animation.Stop();


			}
		}

		// iSize 1 to 3 chooses the image holder. Any other value leaves the model without a
		// parent, so the local position set below is then in world space.
		if(m_findBuildInfo.iSize == 1)
		{
			Child.transform.parent = m_Build_Img_1.transform;
		}
		if(m_findBuildInfo.iSize == 2)
		{
			Child.transform.parent = m_Build_Img_2.transform;
		}
		if(m_findBuildInfo.iSize == 3)
		{
			Child.transform.parent = m_Build_Img_3.transform;
		}

		Child.transform.localPosition = new Vector3(0,0,0);
		Child.transform.localRotation = Quaternion.Euler(0,0,obj.transform.localRotation.eulerAngles.z);

		// A prefab x scale under 5 is used as a multiplier on the UI factor, e.g. scale 2 with
		// factor 0.5 gives 1. Larger values are sized from the atlas sprite's outer width and
		// height times the factor.
		if ( obj.transform.localScale.x < 5 )
		{
			Child.transform.localScale = new Vector3(obj.transform.localScale.x * GlobalResourceManager.instance.GetBuildUIScale(),obj.transform.localScale.y * GlobalResourceManager.instance.GetBuildUIScale(),obj.transform.localScale.z * GlobalResourceManager.instance.GetBuildUIScale());
		}
		else
		{	
			Child.transform.localScale = new Vector3( obj.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildUIScale() , obj.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildUIScale() , 1 );
		}




		// The card back is cloned from the shared template, copies the template's local transform
		// and is set up as a normal card with argument 0.
		GameObject cardcase  = Ui_Link.instance.m_Card_Back;
		GameObject Case = (GameObject)Instantiate( cardcase, new Vector3(0,0,0.0001f), Quaternion.Euler(0, 0, 0.0001f) );
		Case.transform.parent = this.gameObject.transform;

		Case.transform.localPosition = cardcase.gameObject.transform.localPosition;
		Case.transform.localScale = cardcase.gameObject.transform.localScale;
		Case.transform.localRotation = cardcase.gameObject.transform.localRotation;
		Case.GetComponent<Case_Card>().Card_Case_Setting( Total_Scroll_Manager.CARD_CARD_TYPE.NORMAL_CARD , 0 );




		// Types 4, 7, 2 and 3 each run their own check before the generic count test. When the
		// check fails, the label shows MAX if the table's max level is 0, otherwise the needed
		// level, which is the larger of that table level and iBuildLevel. For example, table 10
		// and iBuildLevel 5 shows 10. The price is destroyed when the player is below that table
		// level or the table level is 0.
		if(m_findBuildInfo.iBuildingType == 4)
		{
			if(!Game_Ui_Controller.instance.GetFarmCheck()) 
			{
				NotSaleText = false;

				int MaxFarmLevel = Total_Scroll_Manager.instance.Max_LevelUp_Table_Max_Farm();

				if ( MaxFarmLevel == 0 )
				{
					m_Build_Default.GetComponent<UILabel>().text = "MAX";
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				else if(m_findBuildInfo.iBuildLevel < MaxFarmLevel)
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + MaxFarmLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				else
				{
                    m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}

				if(My_Level < MaxFarmLevel || MaxFarmLevel == 0)
				{
					Destroy(m_Build_Price);
				}
			}
			else
			{
				// Passing the check only hides the status label; the price stays.
				m_Build_Default.gameObject.SetActive(false);
			}
		}
		else if(m_findBuildInfo.iBuildingType == 7)
		{
			if(!Game_Ui_Controller.instance.GetCircleCheck()) 
			{
				NotSaleText = false;

				int Max_Circle_Level = Total_Scroll_Manager.instance.Max_LevelUp_Table_Max_Circle();
				
				if ( Max_Circle_Level == 0 )
				{
					m_Build_Default.GetComponent<UILabel>().text = "MAX";
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				else if(m_findBuildInfo.iBuildLevel < Max_Circle_Level)
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + Max_Circle_Level.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				else
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				
				if(My_Level < Max_Circle_Level || Max_Circle_Level == 0)
				{
					Destroy(m_Build_Price);
				}
			}
			else if(!Game_Ui_Controller.instance.GetCircleTypeCheck(m_findBuildInfo.iID, false))
			{
				m_Build_Default.GetComponent<UILabel>().text = "MAX";
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				Destroy (m_Build_Price);
				NotSaleText = false;
			}
			else if(My_Level < m_findBuildInfo.iBuildLevel)
			{
				m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				NotSaleText = false;
			}
			else
			{
				Destroy(m_Build_Default);
			}
		}
		else if(m_findBuildInfo.iBuildingType == 2)
		{
			if(!Game_Ui_Controller.instance.GetPopulCheck()) 
			{
				NotSaleText = false;

				int MaxPopulLevel = Total_Scroll_Manager.instance.Max_LevelUp_Table_Max_Popul();
				
				if ( MaxPopulLevel == 0 )
				{
					m_Build_Default.GetComponent<UILabel>().text = "MAX";
				}
				else if(m_findBuildInfo.iBuildLevel < MaxPopulLevel)
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + MaxPopulLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				else
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				
				if(My_Level < MaxPopulLevel || MaxPopulLevel == 0)
				{
					Destroy(m_Build_Price);
				}
			}
			else if(!Game_Ui_Controller.instance.GetPopulTypeCheck(m_findBuildInfo.iID, false))
			{
				m_Build_Default.GetComponent<UILabel>().text = "MAX";
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				Destroy (m_Build_Price);
			}
			else if(My_Level < m_findBuildInfo.iBuildLevel)
			{
				m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
			}
			else
			{
				Destroy(m_Build_Default);
			}
		}
		else if(m_findBuildInfo.iBuildingType == 3)
		{
			if(!Game_Ui_Controller.instance.GetBusinessCheck()) 
			{
				NotSaleText = false;

				int MaxBusinessLevel = Total_Scroll_Manager.instance.Max_LevelUp_Table_Max_Business();
				
				if ( MaxBusinessLevel == 0 )
				{
					m_Build_Default.GetComponent<UILabel>().text = "MAX";
				}
				else if(m_findBuildInfo.iBuildLevel < MaxBusinessLevel)
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + MaxBusinessLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				else
				{
					m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
					LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				}
				
				if(My_Level < MaxBusinessLevel || MaxBusinessLevel == 0)
				{
					Destroy(m_Build_Price);
				}
			}
			else if(!Game_Ui_Controller.instance.GetBusinessTypeCheck(m_findBuildInfo.iID, false))
			{
				m_Build_Default.GetComponent<UILabel>().text = "MAX";
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				Destroy(m_Build_Price);
			}
			else if(My_Level < m_findBuildInfo.iBuildLevel)
			{
				m_Build_Default.GetComponent<UILabel>().text = "[FF0000]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
			}
			else
			{
				Destroy(m_Build_Default);
			}
		}
		else
		{
			// Other types are capped by count. Once the number already built reaches
			// iBuildMaxCount, the card shows MAX, loses its price and tells its Build_Controller.
			// A level shortfall here shows the needed level without the [FF0000] prefix.
			int MaxBuildCount = m_findBuildInfo.iBuildMaxCount;
			int myCount = Total_Scroll_Manager.instance.Max_Table_Build_Count( m_findBuildInfo.iID );
			
			if(myCount >= MaxBuildCount)
			{
				NotSaleText = false;

				m_Build_Default.GetComponent<UILabel>().text = "MAX";
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				Destroy(m_Build_Price);
                GetComponent<Build_Controller>().Set_MaxCount_BuildFlag(false);

            }
			else if(m_findBuildInfo.iBuildLevel > My_Level)
			{
				m_Build_Default.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + m_findBuildInfo.iBuildLevel.ToString();
				LocalizeManager.instance.SetLaocalizeFont ( m_Build_Default.gameObject );
				NotSaleText = false;
			}
			else
			{
				Destroy(m_Build_Default);
			}
		}

		// This runs after every branch so the flag reflects the card's final state.
		SetEventTag( NotSaleText );

	}
}
