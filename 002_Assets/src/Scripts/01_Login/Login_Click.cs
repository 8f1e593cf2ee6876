/*
 * Component with no members, so it adds no behavior.
 */
using UnityEngine;

public class Login_Click : MonoBehaviour {
}
