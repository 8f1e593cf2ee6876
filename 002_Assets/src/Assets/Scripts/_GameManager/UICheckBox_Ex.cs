/*
 * A check box whose state is stored in PlayerPrefs under its check sprite's name. On wake it loads
 * the saved state and applies it, and for sprites named Check_Effect or Check_BGM it asks the
 * matching sound manager to reapply volume. A click toggles the state the same way. SetCheckBox is
 * the one place that changes the state, fades the sprite, notifies the option frame and saves.
 */
using UnityEngine;

public class UICheckBox_Ex : MonoBehaviour
{

    bool m_bChecked = true;
    public UISprite m_SpriteCheck;
    public GameObject m_ObjOptionFrame;

    void Awake()
    {
        m_bChecked = GetCheckOption();
        SetCheckBox(m_bChecked);

        if (m_SpriteCheck.name.Equals("Check_Effect"))
        {
            Sound_Effect_Manager_fix.instance.ApplyVolumeOption();
        }

        if (m_SpriteCheck.name.Equals("Check_BGM"))
        {
            Sound_BGM_Manager_fix.instance.ApplyVolumeOption();
        }
    }

    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(
            Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // The toggled value is saved inside SetCheckBox before either sound manager is asked to
        // reapply its volume.
        SetCheckBox(!m_bChecked);

        if (m_SpriteCheck.name.Equals("Check_Effect"))
        {
            Sound_Effect_Manager_fix.instance.ApplyVolumeOption();
        }

        if (m_SpriteCheck.name.Equals("Check_BGM"))
        {
            Sound_BGM_Manager_fix.instance.ApplyVolumeOption();
        }
    }

    public void SetCheckBox(bool flag)
    {
        if (flag == true)
        {
            m_bChecked = true;
            // The option frame may be left unset; when set, it is expected to carry an
            // OptionManager, which receives the all-active or all-inactive push.
            if(this.m_ObjOptionFrame != null)
                this.m_ObjOptionFrame.gameObject.GetComponent<OptionManager>().OptionCheckActiveAllPush();
        }
        else
        {
            m_bChecked = false;
            if (this.m_ObjOptionFrame != null)
                this.m_ObjOptionFrame.gameObject.GetComponent<OptionManager>().OptionCheckNotActiveAllPush();
        }
        // The check sprite fades to alpha 1 or 0 over 0.15 seconds; its object stays active either
        // way.
        TweenAlpha.Begin(m_SpriteCheck.gameObject, 0.15f, m_bChecked == true ? 1.0f : 0.0f);
        SaveCheckOption();
    }

    public bool GetCheckBox()
    {
        return m_bChecked;
    }

    void SaveCheckOption()
    {
        if (m_bChecked == true)
            PlayerPrefs.SetInt(m_SpriteCheck.name, 1);
        else
            PlayerPrefs.SetInt(m_SpriteCheck.name, 0);
    }

    public bool GetCheckOption()
    {
        // A missing key reads as 1, so a box that was never saved starts checked.
        if (PlayerPrefs.GetInt(m_SpriteCheck.name, 1) == 1)
            return true;

        return false;
    }
}
