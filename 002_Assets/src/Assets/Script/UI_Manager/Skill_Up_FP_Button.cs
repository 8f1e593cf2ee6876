/*
 * Sends a skill upgrade paid with friendship points when clicked, after checking the player has
 * enough points for the selected skill's table cost.
 */
using UnityEngine;

public class Skill_Up_FP_Button : MonoBehaviour
{
    private int m_Select_Skill_Number;
    /// <summary>
    /// Cast to int and sent with the packet as the pay type.
    /// </summary>
    private SkillTreeUserManager.PAYTYPE m_PayType;

    void OnClick()
    {
        // The flag is cleared before any check, so even a failed or empty click consumes it and
        // further clicks do nothing until it is set true again.
        if (SkillTreeManager.instance.GetEffect_Playing_Flag() == true)
        {
            SkillTreeManager.instance.SetEffect_Playing_Flag(false);

            if (m_Select_Skill_Number > 0)
            {
                int HaveFP = UserManager.instance.UserInfoValue.iFriendshipPoint;
                UserSkillTable table = TableManager.instance.GetUserSkillTableOnStaticId(m_Select_Skill_Number);

                // Example: 40 points against a cost of 40 sends the packet; 39 shows the low-item
                // notice.
                if (HaveFP >= table.iCostFP)
                {
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    InvestSkillPacket.instance.InvestSkillPacketSendMessage(m_Select_Skill_Number, (int)m_PayType);
                }
                else
                {
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_BOUNT_UPGRADE_LOW_ITEM, 0);
                }
            }
        }
    }

    public void Set_Select_Skill_Number(int Skill_Number)
    {
        m_Select_Skill_Number = Skill_Number;
    }
}
