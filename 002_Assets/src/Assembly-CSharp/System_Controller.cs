/*
 * On start, loads the scene at build index 3 in place of the current one.
 */
using UnityEngine;

public class System_Controller : MonoBehaviour {
	
	void Start () {
		Application.LoadLevel(3);
	}
}
