/*
 * Attaches an empty click handler, so clicking this widget does nothing.
 */
using UnityEngine;

public class Alliance_Controller : MonoBehaviour {

	void OnClick() {

	}
}
