/*
 * Cancels a card popup by tweening the card back to where it came from, then tearing the popup
 * down. OnClick reads the start point and duration of the PopUp_moving_case tween, clones the
 * Temp_Card under Roll_back and tweens Roll_back to that point, and fades out the info panels.
 * Cancel_Fade then waits that duration before destroying the popup card and view, restoring the
 * earlier game state and showing ads again. SetPushSetting can turn the button into one that only
 * plays a warning sound.
 */
using UnityEngine;
using System.Collections;

public class PopupCencel_Move : MonoBehaviour {

	/// <summary>
	/// Captured at click time so that Cancel_Fade, which runs after the wait, acts on the mode the
	/// popup had when cancel was pressed.
	/// </summary>
	private Popup_UI_Controller.Popup_Mode_Style m_Popup_Mode;

	/// <summary>
	/// When false, a click only plays the warning sound and the popup stays open.
	/// </summary>
	private bool m_bPush = true;
	//============================================(var)============================================
	//============================================(Function)============================================

	void OnClick () {
		// The back style is cleared on every click, whether or not the cancel goes ahead.
		Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);

		if(m_bPush) {
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			m_Popup_Mode = Popup_UI_Controller.instance.GetModeStyle();

			// 카드를 원래 자리로 되돌리기.
			Vector3 FadeOut_from = new Vector3(0,0,0);

			Transform[] m_popup_Child = Ui_Link.instance.m_Popup_Move_Frame.GetComponentsInChildren<Transform>();
			// Stays 0 if no PopUp_moving_case child is found; then Cancel_Fade does not wait and
			// FadeOut_from stays at the origin with z 0.
			float iTime=0f;
			foreach(Transform Popup_child in m_popup_Child ) {
				if( Popup_child.name == "PopUp_moving_case" )
				{
					FadeOut_from = Popup_child.gameObject.GetComponent<TweenPosition>().from;
					FadeOut_from.z=-1500;
					iTime = Popup_child.gameObject.GetComponent<TweenPosition>().duration;
				}
			}

			// The child array is fetched again, and each Temp_Card found is handled once for every
			// Roll_back child.
			Transform[] m_Temp_Childs = Ui_Link.instance.m_Popup_Move_Frame.GetComponentsInChildren<Transform>();
			foreach(Transform Temp_Card_Child in m_Temp_Childs ) {
				if( Temp_Card_Child.name == "Temp_Card" ) {
					GameObject temp = Temp_Card_Child.transform.parent.gameObject;

					Transform[] m_Roll_Back_Childs = Ui_Link.instance.m_Popup_Move_Frame.GetComponentsInChildren<Transform>();
					foreach(Transform Roll_Back_Child in m_Roll_Back_Childs ) {
						if( Roll_Back_Child.name == "Roll_back" ) {
							// The clone is made from Temp_Card before its parent is destroyed
							// below, because the source card is a child of that parent.
							GameObject m_Card = (GameObject) GameObject.Instantiate(Temp_Card_Child.gameObject, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f) ) as GameObject;
							m_Card.transform.parent=Roll_Back_Child.transform;
							// Copies the old local position, so the card starts from the same
							// local offset under Roll_back before the tween moves it away.
							m_Card.transform.localPosition=Temp_Card_Child.gameObject.transform.localPosition;
							m_Card.transform.localScale = new Vector3(1,1,1);
							// Renamed to Temp_Card so that later lookups by that name find the
							// clone.
							m_Card.name="Temp_Card";
							GameObject.Destroy(temp);

							Roll_Back_Child.gameObject.GetComponent<TweenPosition>().to=FadeOut_from;
							Roll_Back_Child.gameObject.GetComponent<TweenPosition>().enabled=true;
						}
					}

				} else if(Temp_Card_Child.name == "Popup_moving_case_Info")
				{
					Temp_Card_Child.gameObject.animation.Play("FadeOut_moving_case");
				} else if(Temp_Card_Child.name == "Info_scroll")
				{
					Temp_Card_Child.gameObject.animation.Play("FadeOut_moving_case_W");
				}
			}
			// Teardown is delayed by the tween duration read above, so the roll-back can play
			// before the popup is destroyed.
			StartCoroutine(Cancel_Fade(iTime));
		} else {
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING,
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		}
	}

	public void SetPushSetting(bool Flag) {
		m_bPush=Flag;
	}

	IEnumerator Cancel_Fade(float DurationTime) {

		yield return new WaitForSeconds (DurationTime);

		// Destroying before the wait ends would cut off the roll-back tween.
		Ui_Link.instance.Destroy_Popup_Card();
		Total_Scroll_Manager.instance.Destroy_View();

		// 카드를 누를 때 막아 두었던 화면 상태로 되돌린다.
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.PUSH_MODE) {
			// Returns to the state saved before PUSH_MODE; any other state is left alone.
			GameStateManager.instance.SetGameState(GameStateManager.instance.GetBeforeGameState());
		}

		// 구매 팝업 : 가격과 광고 다시 보이기.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_CASH
			|| m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.BUY_GEM) {
			Total_Scroll_Manager.instance.Show_Cash_Scroll_Price();
			ModuleManager.instance.CallC2SMopubShowSize();
		}

		// 건설 화면 광고 다시 보이기.
		if(m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAKE_BUILD
			|| m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.MAP_EXTEND) {
			ModuleManager.instance.CallC2SMopubShowSize();
		}

		// Reset last, after the checks above have used the captured mode.
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
	}
}
