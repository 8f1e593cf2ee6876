/*
 * Assigns localized text keys to the ten labels of the power-up info popup when the object awakes.
 * The title and the four entries each get their own key, and the five go-button labels all share
 * TB_POWERUP_GO.
 */
using UnityEngine;

public class Popup_Power_Info : MonoBehaviour 
{
	public GameObject ObjPowerTitle;
	public GameObject ObjCallHero;
	public GameObject ObjEvolveHero;
	public GameObject ObjLearnSkill;
	public GameObject ObjCallArmy;
	public GameObject ObjHeroGo;
	public GameObject ObjHeroEvolveGo;
	public GameObject ObjLearnGo;
	public GameObject ObjLearnHideGo;
	public GameObject ObjArmyGo;

	/// <summary>
	/// Because .gameObject is read from each field, all ten fields must be assigned in the
	/// inspector before Awake runs, or the keys after the first unassigned one are not set.
	/// </summary>
	void Awake()
	{
		LocalizeManager.instance.SetLocalTextKey(ObjPowerTitle.gameObject , String_Define.T_String.TB_POWERUP_TITLE);
		LocalizeManager.instance.SetLocalTextKey(ObjCallHero.gameObject , String_Define.T_String.TB_POWERUP_HERO);
		LocalizeManager.instance.SetLocalTextKey(ObjEvolveHero.gameObject , String_Define.T_String.TB_POWERUP_EVOLVE);
		LocalizeManager.instance.SetLocalTextKey(ObjLearnSkill.gameObject , String_Define.T_String.TB_POWERUP_LEARN);
		LocalizeManager.instance.SetLocalTextKey(ObjCallArmy.gameObject , String_Define.T_String.TB_POWERUP_ARMY);
		LocalizeManager.instance.SetLocalTextKey(ObjHeroGo.gameObject , String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjHeroEvolveGo.gameObject , String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjLearnGo.gameObject , String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjLearnHideGo.gameObject , String_Define.T_String.TB_POWERUP_GO);
		LocalizeManager.instance.SetLocalTextKey(ObjArmyGo.gameObject , String_Define.T_String.TB_POWERUP_GO);
	}
}
