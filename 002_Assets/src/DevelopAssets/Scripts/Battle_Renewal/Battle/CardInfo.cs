/*
 * Data holder pairing a card's slot index, force and attack flag with its unit data.
 */
using UnityEngine;

public class CardInfo {
	
	public bool m_bCheckAttackFlag = false;
		
	public int m_iSlotIndex = -1;
		
	public BattleManager.FORCE_STATE eAttackerForce;
	
	public BattleManager.BattleUnitInfo m_tableCardInfo = new BattleManager.BattleUnitInfo();
	
}//CardInfo
