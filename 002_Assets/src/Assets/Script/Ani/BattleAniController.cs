/*
 * Holds coin, mana and gem amounts as plain integer fields, with a setter and getter for each and
 * no other logic.
 */
using UnityEngine;

public class BattleAniController : MonoBehaviour {
	
	int m_Coin;
	int m_Mana;
	int m_Gem;

	public void SetCoin(int Coin){ m_Coin = Coin;}
	public int 	GetCoin(){ 	return m_Coin;}
	public void SetMana(int Mana){ m_Mana = Mana;}
	public int 	GetMana(){ 	return m_Mana;}
	
	public void SetGem(int Gem){ m_Gem = Gem;}
	public int 	GetGem(){ 	return m_Gem;}
}
