/*
 * On a click during build selection, opens the build popup for the building id stored on this
 * card.
 */
using UnityEngine;

public class Build_Controller : MonoBehaviour {

	int		m_iStatic_Building_Number;
	bool    m_MaxCount_Building = true;

	/// <summary>
	/// Clicks in any other game state are ignored.
	/// </summary>
	void OnClick()
	{
		if(GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT)
			Building ();
	}

	void Building()
	{
		ModuleManager.instance.CallC2SMopubHiddenSize();

		Popup_UI_Controller.instance.Set_New_Popup(this.gameObject, Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD,m_iStatic_Building_Number);

		// Near-zero scale hides the card without deactivating it.
		this.transform.localScale = new Vector3(0.0001f,0.0001f,1f);

	}

	/// <summary>
	/// Must be set before a click, because the id defaults to 0.
	/// </summary>
	public	void	Set_Static_Building_Number(int	iStaticId)
	{
		m_iStatic_Building_Number = iStaticId;

	}

	public	int		Get_Static_Building_Number()
	{

		return	m_iStatic_Building_Number;

	}

	public  void    Set_MaxCount_BuildFlag(bool flag)
	{
		m_MaxCount_Building = flag;
	}
}
