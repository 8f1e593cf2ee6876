// 기존의 PopupOK_Move.cs에서 NewApp업데이트하는 패킷 처리하도록 따로 빼냄

using UnityEngine;

/// <summary>
/// Unlike PopupOK_Move, this ignores popup mode and push state.
/// </summary>
public class PopupOK_New : MonoBehaviour {

	//============================================(var)============================================
	//============================================(Function)============================================

	void OnClick () {

		AssetManager.instance.NewAppRelease();
	}
}
