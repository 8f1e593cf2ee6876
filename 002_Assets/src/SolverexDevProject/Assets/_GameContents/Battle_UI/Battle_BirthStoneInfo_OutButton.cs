/*
 * On click, closes the birthstone info popup through WinLose_Controller, then destroys this
 * button's parent object, which fails if the button has no parent.
 */
using UnityEngine;

public class Battle_BirthStoneInfo_OutButton : MonoBehaviour {

    private void OnClick()
    {
        WinLose_Controller.instance.Open_BirthStoneInfo_Popup(false, 0);
        Destroy(GetComponent<Transform>().parent.gameObject);
    }


}
