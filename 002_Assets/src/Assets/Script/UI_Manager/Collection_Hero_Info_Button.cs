/*
 * Handles clicks on a hero slot in the collection list and on the info frame's close button. A
 * nonzero hero StaticID reopens the hero info frame for that hero, and zero only closes it. Both
 * paths play a sound and set the Android back-button state so the back key matches what is on
 * screen.
 */
using UnityEngine;

public class Collection_Hero_Info_Button : MonoBehaviour
{
    private int m_StaticNumber = 0;     // 업적리스트 슬롯 번호
    private int m_HeroStaticID = 0;     // 슬롯의 영웅 StaticID (정보창의 닫기 버튼은 0)

	void OnClick ()
    {
        // Zero is the default, so a button whose SetHeroStaticID was never called acts as the
        // close button.
        if (m_HeroStaticID != 0)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

            // 영웅 정보창 열기
            HeroCollectionManager.instance.Close_Hero_Info_Frame();
            HeroCollectionManager.instance.Create_Hero_Info(m_HeroStaticID);
            AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.COLLECTIONHERO);
        }
        else
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

            // 영웅 정보창 닫기
            HeroCollectionManager.instance.Close_Hero_Info_Frame();
            AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
        }
    }

    public void SetStaticNumber(int Number)
    {
        m_StaticNumber = Number;
    }

    public void SetHeroStaticID(int StaticID)
    {
        m_HeroStaticID = StaticID;
    }
}
