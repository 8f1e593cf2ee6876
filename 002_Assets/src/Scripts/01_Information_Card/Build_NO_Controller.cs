/*
 * Click handler for this button; it takes no action.
 */
using UnityEngine;

public class Build_NO_Controller : MonoBehaviour {

	void OnClick()
	{
	}
}
