/*
 * Clicking sets the building manager's state to BUILD_CONTINUE.
 */
using UnityEngine;

public class Build_OK_Controller : MonoBehaviour {

	void OnClick()
	{
		BuildingManager.instance.SetBuildState(BuildingManager.BUILDSTATE.BUILD_CONTINUE);
	}
}
