/*
 * Switches the unit screen to this tab on click, clearing the cards, resetting the secondary tab
 * to none and rebuilding either the hero list or the unit inventory list.
 */
using UnityEngine;

public class Hero_Unit_Tab_Controller : MonoBehaviour
{
    public Game_Ui_Controller.UNIT_TAB TabNumber;

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Total_Scroll_Manager.instance.Destroy_Card();
        Game_Ui_Controller.instance.Set_Unit_Hero_Tab(TabNumber);
        Game_Ui_Controller.instance.Set_Second_Unit_Hero_Tab(Game_Ui_Controller.UNIT_TAB.NONE_0_TAB);

		// Only the hero tab uses the hero scroll; every other tab's enum value goes to the unit
		// inventory builder as an int.
		if (TabNumber == Game_Ui_Controller.UNIT_TAB.HERO_6_TAB)
		{
			Game_Ui_Controller.instance.Reset_Hero_Scroll();
			Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame( TabNumber );
		}
		else
		{
			Game_Ui_Controller.instance.Reset_Unit_Scroll();
			Total_Scroll_Manager.instance.Create_Inven_Unit_Scroll_Frame((int)TabNumber);
		}

		Game_Ui_Controller.instance.Set_Unit_Button_Setting(TabNumber);
    }
}
