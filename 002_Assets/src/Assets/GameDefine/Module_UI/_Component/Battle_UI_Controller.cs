/*
 * Lazily resolves a single Battle_UI_Controller: the first access finds one in the scene, or
 * creates a GameObject with the component.
 */
using UnityEngine;

public class Battle_UI_Controller : MonoBehaviour {

	private static Battle_UI_Controller	s_Instance = null;
	public static Battle_UI_Controller	instance
	{
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof (Battle_UI_Controller)) as Battle_UI_Controller;
						
				if (s_Instance == null) {
					GameObject container = new GameObject("Battle_UI_Controller");
					s_Instance = container.AddComponent(typeof(Battle_UI_Controller)) as Battle_UI_Controller;
				}
			}
			
			return s_Instance;
		}
	}
	void OnApplicationQuit()
	{
		// Clearing the reference on quit makes a later access search or create the instance again.
		s_Instance = null;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
