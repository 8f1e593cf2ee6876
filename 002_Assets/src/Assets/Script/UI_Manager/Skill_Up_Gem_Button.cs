/*
 * Sends a gem-paid skill upgrade on click when the player's gems cover the cost given through
 * Set_Select_Gem.
 */
using UnityEngine;

public class Skill_Up_Gem_Button : MonoBehaviour
{
    /// <summary>
    /// Gem cost for the upgrade; 0 until set, which lets any gem total pass.
    /// </summary>
    private int m_Gem_Count;
    private int m_Select_Skill_Number;
    private SkillTreeUserManager.PAYTYPE m_PayType = SkillTreeUserManager.PAYTYPE.GEM_PAYTYPE;

    void OnClick()
    {
        // Clearing the flag first means each true flag allows one attempt, whether it succeeds or
        // warns.
        if (SkillTreeManager.instance.GetEffect_Playing_Flag() == true)
        {
            SkillTreeManager.instance.SetEffect_Playing_Flag(false);

            int HaveGem = Game_Ui_Controller.instance.GetGem();

            // Example: 30 gems against a cost of 30 sends the packet; 29 shows the low-gem notice.
            if (HaveGem >= m_Gem_Count)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                InvestSkillPacket.instance.InvestSkillPacketSendMessage(m_Select_Skill_Number, (int)m_PayType);
            }
            else
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_BOUNT_UPGRADE_LOW_GEM, 0);
            }
        }
    }

    public void Set_Select_Skill_Number(int Skill_Number)
    {
        m_Select_Skill_Number = Skill_Number;
    }

    public void Set_Select_Gem(int GemCount)
    {
        m_Gem_Count = GemCount;
    }
}
