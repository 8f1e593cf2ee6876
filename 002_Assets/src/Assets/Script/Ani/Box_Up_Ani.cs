/*
 * Plays the object's default legacy animation once, two seconds after the component starts.
 */
using UnityEngine;
using System.Collections;

public class Box_Up_Ani : MonoBehaviour {
	void Start () {
		StartCoroutine(Box_Up()); 
	}

	IEnumerator Box_Up(){
		yield return new WaitForSeconds(2.0f);
		gameObject.animation.Play();
	}
}
