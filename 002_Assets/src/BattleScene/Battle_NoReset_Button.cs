/*
 * Passes a click straight to BattlePlayerManager.BattleEndNOBtnProcess, the battle-end counterpart
 * of the reset button's OK call.
 */
using UnityEngine;

public class Battle_NoReset_Button : MonoBehaviour
{

    void OnClick()
    {
        BattlePlayerManager.instance.BattleEndNOBtnProcess();
    }

}
