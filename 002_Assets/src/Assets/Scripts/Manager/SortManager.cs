/*
 * Sets the material render queue of objects tagged Corsor, DropBook and Avata to 3010, 3020 and
 * 3100. Higher queues draw later, so Avata objects draw after DropBook objects, which draw after
 * Corsor objects.
 */
using UnityEngine;

public class SortManager : MonoBehaviour {

	#region Singleton
	private static SortManager s_Instance	= null;
	
	public static SortManager instance
	{
		get {
			
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(SortManager)) as SortManager;
				
				if (s_Instance == null) {
					GameObject singleton = new GameObject ("SortManager");
					s_Instance = singleton.AddComponent (typeof(SortManager)) as SortManager;
				}
			}
			
			return s_Instance;
		}
	}

	#region Function
	void OnApplicationQuit ()
	{
		s_Instance = null;
	}
	#endregion

	#endregion


	void Start () {

		// Start runs once, so objects that get one of these tags later need SortingProcess called
		// again to receive their queue.
		SortingProcess ();

	}
	
	public void SortingProcess(){

		SortViewObject ("Corsor", 3010);
		SortViewObject ("DropBook", 3020);
		SortViewObject ("Avata", 3100);

	}

	void SortViewObject(string tagName, int renderDepth){
		
		GameObject[] corsors = GameObject.FindGameObjectsWithTag (tagName);
		
		foreach (GameObject corsor in corsors) {

			if(!corsor.renderer || !corsor.renderer.material){
				return;
			}

			corsor.renderer.material.renderQueue = renderDepth;
		}
		
	}

}
