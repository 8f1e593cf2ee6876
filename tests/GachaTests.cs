using UnityEngine;
using UnityHost;
using Xunit;

// GaChaManager, through the job that uses it: the hero tab (GaCha_TapBar_Controller) opens the gacha
// popup with its boxes, a box tap (GaCha_Box_Click) sends gacha at the box's price, and the reply's
// rewards go into the reward popup once the box's opening has played.
[Collection("Engine")]
public class GachaTests
{
    /// <summary>
    /// The unit table entry that the gacha reply's reward (iStaticUnitId 101) is looked up by.
    /// </summary>
    private const int Hero = 101;

    [Fact]
    public void AHeroBoxIsPaidWithACouponWhileThereIsOneAndItsRewardShowsAfterTheOpening()
    {
        Scene.Start();
        TableManager.instance.GetUnitTableMap()[Hero] = new UnitTable { iID = Hero, bHero = 1, szName = "Archer" };
        UserManager.instance.UserInfoValue.iCoupon = 1;
        UserManager.instance.UserInfoValue.iUserGem = 100;
        SettingManager.instance.m_iNowMaxUnitSlot = 30;
        SettingManager.instance.m_iNowMaxItemSlot = 30;

        // The tab's type decides which boxes the popup gets; hero summons gives the coupon box and
        // the ten-draw gem box.
        Engine.Tap(Engine.MakePlaceholder("Tab_Hero", typeof(GaCha_TapBar_Controller),
            c => ((GaCha_TapBar_Controller)c).GaCha_Type = GaChaManager.GACHA_TYPE.GACHA_HERO_SUMMONS));
        Transform popup = GaChaManager.instance.Get_Gacha_Popup_Frame().transform;
        Assert.Equal("1", popup.FindChild("Box_01").FindChild("_Price").GetComponent<UILabel>().text);      // one coupon
        Assert.Equal(SettingManager.instance.m_iStraightGachaCost.ToString(), popup.FindChild("Box_02").FindChild("_Price").GetComponent<UILabel>().text);   // ten: gems

        Engine.Run(3f);   // the player looks at the boxes for a while; the opening counts from the tap
        Engine.Tap(popup.FindChild("Box_01").gameObject);
        Assert.Contains(Scene.Sent(), c => c.Key == NetProcManager.NetMessageType.GACHA
            && c.Value.Contains("\"iGachaType\":" + (int)GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_COUPON));

        // A one-reward reply for the coupon draw. It must take the coupon (1 to 0) and leave the
        // 100 gems alone.
        GachaPacket.instance.ReceiveMessage("{\"iErrorCode\":0,\"reward_list\":[{\"iRewardType\":21,\"unit\":{\"iUnitId\":9,\"iStaticUnitId\":101}}]}");
        Assert.Equal(0, UserManager.instance.UserInfoValue.iCoupon);
        Assert.Equal(100, UserManager.instance.UserInfoValue.iUserGem);

        // The reward popup is found by its instance name, so Child is used: FindChild would add a
        // blank one.
        string rewardFrame = Ui_Link.instance.m_Popup_GaCha_Frame.name + "(Clone)";
        // At 1.5 seconds after the reply the box is still opening. By 4.5 seconds the reward frame
        // is there.
        Engine.Run(1.5f);
        Assert.Null(Child(popup, rewardFrame));   // the box's opening is still playing
        Engine.Run(3f);
        Assert.Equal(1, Child(popup, rewardFrame).FindChild("Reward_01").childCount);   // the reward's box
    }

    // a child that is there (FindChild on a blank placeholder would make one)
    private static Transform Child(Transform parent, string name)
    {
        foreach (Transform t in parent) if (t.name == name) return t;
        return null;
    }
}
