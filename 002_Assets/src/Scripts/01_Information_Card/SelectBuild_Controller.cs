/*
 * Click handler for this object; it takes no action.
 */
using UnityEngine;

public class SelectBuild_Controller : MonoBehaviour {

    void OnClick()
	{
	}
}
