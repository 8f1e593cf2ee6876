/*
 * Returns the child of this popup frame that matches a PopOtherInfoIndex, looked up by name, or
 * null when no such child exists.
 */
using UnityEngine;

public class PopOtherInfo : MonoBehaviour
{
	// 기타 팝업 프레임 안의 팝업들
	public enum PopOtherInfoIndex
	{
		OPTIONEXIT = 0,	// 게임 종료
	}

	public GameObject GetPopOtherGameObject(PopOtherInfoIndex Index)
	{
		Transform PopOther = null;

		switch(Index)
		{
		case PopOtherInfoIndex.OPTIONEXIT:
			PopOther = transform.FindChild("Option_EXIT");
			break;
		}

		if(PopOther == null)
		{
			return null;
		}

		return PopOther.gameObject;
	}
}
