/*
 * Handles a click on a map expansion card. It checks the stored cost row against the player's
 * level, current expansion step and coins before opening the extend popup.
 */
using UnityEngine;

public class Map_Controller : MonoBehaviour {

	int		m_iStaticMapTableNumber;

	void OnClick()
	{
		int iLevel	= Game_Ui_Controller.instance.GetLevel();
		int iCoin 	= Game_Ui_Controller.instance.GetCoin();
		int iExpan 	= Game_Ui_Controller.instance.GetMapExtendLevel();

		MapCostTable	pMapCostTable = TableManager.instance.GetMapTableOnStaticID(m_iStaticMapTableNumber);

		int iCost = pMapCostTable.iCoinCost;
		int iExpansion = pMapCostTable.iExpansion;
		int iMinimumUserLevel = pMapCostTable.iMinimumUserLevel;

		// The row applies only when the player meets its minimum level and the row is the next
		// step. With extend level 2, only a row whose iExpansion is 3 passes. Failing either check
		// plays the warning sound.
		if (iLevel >= iMinimumUserLevel) 
		{
			if ((iExpan+1)== iExpansion)
			{
				if(iCoin >= iCost)
				{
					Popup_UI_Controller.instance.Set_New_Popup(this.gameObject, Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND,m_iStaticMapTableNumber);
					// The card shrinks to near-zero scale, so it is hidden but stays active.
					this.transform.localScale = new Vector3(0.0001f,0.0001f,1f);
					ModuleManager.instance.CallC2SMopubHiddenSize();
				}
				else
				{	
					ModuleManager.instance.CallC2SMopubHiddenSize();
					// Having too few coins opens the coin shortage popup instead.
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE,0);
				}
			}
			else
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
			}
		} else {
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		}
	}

	public	void	SetStaticMapNumber(int iStaticId)
	{
		m_iStaticMapTableNumber = iStaticId;
	}

	public	int		GetStaticMapNumber()
	{
		return	m_iStaticMapTableNumber;
	}



}
