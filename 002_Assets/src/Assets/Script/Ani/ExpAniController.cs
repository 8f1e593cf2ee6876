/*
 * Stores an experience amount and a visibility flag that starts true and can only be cleared,
 * never set back.
 */
using UnityEngine;

public class ExpAniController : MonoBehaviour {

	int m_Exp;
    public bool m_bFlag = true;

    public void SetExp(int Exp) { m_Exp = Exp; }
    public void SetHideFlag() { m_bFlag = false; }
    public bool GetFlag() { return m_bFlag; }

    public int GetExp() { return m_Exp; }
}
