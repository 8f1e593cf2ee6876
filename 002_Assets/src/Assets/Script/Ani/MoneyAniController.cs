/*
 * Stores money, experience, unit and mana integers behind setter and getter pairs, holding plain
 * values for other components to read.
 */
using UnityEngine;

public class MoneyAniController : MonoBehaviour {

	int m_Money;
	int m_Exp;
	int m_Mana;
	int m_Unit;

	public void SetMoney(int Money){ m_Money = Money;}
	public int 	GetMoney(){ 	return m_Money;}
	public void SetExp(int Exp){ m_Exp = Exp;}
	public int 	GetExp(){ 	return m_Exp;}
	public void SetUnit(int Unit){	m_Unit = Unit;	}
	public int	GetUnit(){	return m_Unit; }
	public void SetMana(int Mana){ m_Mana = Mana;}
	public int 	GetMana(){ 	return m_Mana;}
}
