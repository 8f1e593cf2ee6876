/*
 * Builds the reward display for a finished quest by reading the quest's reward string from one of
 * three tables and splitting it on ';' into tokens. Each token is turned into a reward type and a
 * number, and the number of tokens decides which named slots under the given object are filled.
 * For each filled slot, Quest_Reward_Setting puts a Box_Reward prefab instance under it. It then
 * hides every section of that box except the one for the reward type, and writes the amount or
 * builds an item or unit icon. Right after each box is built, the same values are reported to
 * KontagentManager. The two methods share no fields, and all data flows through parameters and the
 * singleton managers.
 */
using System;
using UnityEngine;
using JsonFx.Json;


public partial class Popup_UI_Controller : MonoBehaviour{
#region SetQuest
/// <summary>
/// Any mode other than MAIN_QUEST or SUB_QUEST is read from the level quest table. The token count
/// picks the slot layout: one token fills Reward1_02, two fill Reward2_01 and Reward2_02, and three
/// fill Reward1_01 to Reward1_03. Four or more tokens match no branch, so nothing is placed and
/// nothing is reported. Slots are found by name among all descendants, so every child carrying a
/// slot name gets its own box.
/// </summary>
private void SetQuestRewardImage(GameObject obj , QUEST_MODE Quest_Mode , int Static_Number)
{
    // Exactly one of the three branches below fills this. A string without ';' still yields one
    // token, and an empty string yields one empty token.
    string[] strReward;
    if(Quest_Mode == QUEST_MODE.MAIN_QUEST)
    {
    QuestMainTable MainTable = TableManager.instance.GetQuestMainTableOnStaticID(Static_Number);
    string Reward = MainTable.iReward;
    strReward = Reward.Split(';');
    }
    else if (Quest_Mode == QUEST_MODE.SUB_QUEST)
    {
    // Sub quests are read through QuestManager's cache, not through TableManager as the other two
    // modes are.
    QuestSubTable SubTable = QuestManager.instance.FindQuestSubCacheInfo(Static_Number);
    string Reward = SubTable.iReward;
    strReward = Reward.Split(';');
    }
    else
    {
        // This else also receives any QUEST_MODE value added later, so a new mode would silently
        // be read as a level quest.
        QuestLevelTable LevelTable = TableManager.instance.GetQuestLevelTableOnStaticID(Static_Number);
        string Reward = LevelTable.iReward;
        strReward = Reward.Split(';');
    }

    // A lone reward uses the middle slot name of the three-slot layout, not a slot from the
    // two-slot names.
    if (strReward.Length == 1)
    {
        // Passing true includes inactive descendants and obj itself, so a slot is found even while
        // its parent is hidden.
        Transform[] trans = obj.GetComponentsInChildren<Transform>(true);
        foreach (Transform tran in trans)
        {
            if (tran.name == "Reward1_02")
            {
                // TreasureManager receives the whole token array plus the position to read, so the
                // index passed here must match the token parsed on the next two lines.
                TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(strReward, 0);
                // ToString on a string returns the same text, so size is just the token length.
                int size = strReward[0].ToString().Length;
                // The first character is dropped and the rest parsed as an int. A five-character
                // token such as X1500 gives Substring(1, 4), which is 1500. A one-character token
                // leaves an empty string, which Convert.ToInt32 rejects with FormatException. An
                // empty token makes Substring(1, -1) throw ArgumentOutOfRangeException.
                int Quest_Index = Convert.ToInt32(strReward[0].ToString().Substring(1, size - 1));
                // The box is built before the analytics call, so an exception while building it
                // means the reward is never reported.
                Quest_Reward_Setting(tran.gameObject, RewardType, Quest_Index);
                // One report is sent per filled slot, carrying the quest id, reward type, parsed
                // number and quest mode.
                KontagentManager.instance.KontagentQuestCompletItemUnitAnalize(Static_Number, RewardType, Quest_Index, Quest_Mode);
            }
        }
    }
    else if (strReward.Length == 2)
    {
        // The same descendant search as above, now looking for the two-slot names.
        Transform[] trans = obj.GetComponentsInChildren<Transform>(true);
        foreach (Transform tran in trans)
        {
            if (tran.name == "Reward2_01")
            {
                // In the two-reward layout, token 0 goes to Reward2_01 and token 1 to Reward2_02.
                TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(strReward, 0);
                int size = strReward[0].ToString().Length;
                int Quest_Index = Convert.ToInt32(strReward[0].ToString().Substring(1, size - 1));
                Quest_Reward_Setting(tran.gameObject, RewardType, Quest_Index);
                KontagentManager.instance.KontagentQuestCompletItemUnitAnalize(Static_Number, RewardType, Quest_Index, Quest_Mode);
            }
            // These are separate ifs rather than else-if. A transform has one name, so at most one
            // of them matches a given child.
            if (tran.name == "Reward2_02")
            {
                TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(strReward, 1);
                int size = strReward[1].ToString().Length;
                int Quest_Index = Convert.ToInt32(strReward[1].ToString().Substring(1, size - 1));
                Quest_Reward_Setting(tran.gameObject, RewardType, Quest_Index);
                KontagentManager.instance.KontagentQuestCompletItemUnitAnalize(Static_Number, RewardType, Quest_Index, Quest_Mode);
            }
        }
    }

    else if (strReward.Length == 3)
    {
        // Three rewards map token i to slot Reward1_0(i+1), so Reward1_02 takes the second token
        // here but the only token in the single-reward case.
        Transform[] trans = obj.GetComponentsInChildren<Transform>(true);
        foreach (Transform tran in trans)
        {
            if (tran.name == "Reward1_01")
            {
                TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(strReward, 0);
                int size = strReward[0].ToString().Length;
                int Quest_Index = Convert.ToInt32(strReward[0].ToString().Substring(1, size - 1));
                Quest_Reward_Setting(tran.gameObject, RewardType, Quest_Index);
                KontagentManager.instance.KontagentQuestCompletItemUnitAnalize(Static_Number, RewardType, Quest_Index, Quest_Mode);
            }
            if (tran.name == "Reward1_02")
            {
                TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(strReward, 1);
                int size = strReward[1].ToString().Length;
                int Quest_Index = Convert.ToInt32(strReward[1].ToString().Substring(1, size - 1));
                Quest_Reward_Setting(tran.gameObject, RewardType, Quest_Index);
                KontagentManager.instance.KontagentQuestCompletItemUnitAnalize(Static_Number, RewardType, Quest_Index, Quest_Mode);
            }
            if (tran.name == "Reward1_03")
            {
                TreasureManager.REWARDTYPE RewardType = TreasureManager.instance.GetRewardType(strReward, 2);
                int size = strReward[2].ToString().Length;
                int Quest_Index = Convert.ToInt32(strReward[2].ToString().Substring(1, size - 1));
                Quest_Reward_Setting(tran.gameObject, RewardType, Quest_Index);
                KontagentManager.instance.KontagentQuestCompletItemUnitAnalize(Static_Number, RewardType, Quest_Index, Quest_Mode);
            }
        }
    }
}
#endregion

#region Reward_Setting
    /// <summary>
    /// Index is an amount for coin, experience, gem, mana, friendship point, coupon and trophy
    /// rewards, and a static id for item and unit rewards. A new box is instantiated under obj on
    /// every call, so calling this twice for one slot stacks two boxes.
    /// </summary>
    public void Quest_Reward_Setting(GameObject obj, TreasureManager.REWARDTYPE Type, int Index)
    {
        // The box prefab is loaded from Resources on every call, and only its root transform
        // values are reused below.
        GameObject Prefab_Data = Resources.Load("Prefab/UI/Other/Box_Reward") as GameObject;
        // The spawn position and rotation passed here are replaced by the parent and local resets
        // that follow.
        GameObject reward_setting = Instantiate(Prefab_Data, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        // Assigning transform.parent keeps the world position, rotation and scale. The next two
        // lines therefore reset local position and scale to the values stored on the prefab root.
        reward_setting.transform.parent = obj.gameObject.transform;
        reward_setting.transform.localPosition = Prefab_Data.gameObject.transform.localPosition;
        reward_setting.transform.localScale = Prefab_Data.gameObject.transform.localScale;

        // The list is taken once, before any icon prefab is added below, so objects instantiated
        // during the loop are not visited by it. Passing true includes inactive sections, which
        // lets the item and unit branches switch theirs on.
        Transform[] trans = reward_setting.GetComponentsInChildren<Transform>(true);
        foreach (Transform tran in trans)
        {
            //코인
            if (Type == TreasureManager.REWARDTYPE.REWARD_COIN)
            {
                // Each type branch hides every section named for another type and leaves its own
                // section as the prefab stores it; only the item and unit branches call
                // SetActive(true). Every branch hides 0_WP, 3_item_N and 4_unit_N, so none of the
                // types handled here ever shows them. Children matching no section name are left
                // untouched.
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    // This search omits true, so only active children are found. The text(coin)
                    // label must be active in the prefab to receive the amount.
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        if (tran3.name == "text(coin)")
                        {
                            // The amount is written with a plus sign, so Index 300 shows "+300".
                            // The object named text(coin) must carry a UILabel, or GetComponent
                            // returns null and the assignment throws.
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }

                }
            }
            //경험치
            else if (Type == TreasureManager.REWARDTYPE.REWARD_EXP)
            {
                // Experience hides coin as well as the other sections and keeps only 2_EXP.
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    // As in the coin branch, only active children of 2_EXP are searched for
                    // text(EXP).
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        if (tran3.name == "text(EXP)")
                        {
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }
                }
            }
            //젬
            else if (Type == TreasureManager.REWARDTYPE.REWARD_GEM)
            {
                // Gem keeps 0_gem and hides everything else, coin and EXP included.
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    // The gem amount goes to text(gem) with the same "+" prefix, so Index 50 reads
                    // "+50".
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        if (tran3.name == "text(gem)")
                        {
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }
                }
            }
            //마나
            else if (Type == TreasureManager.REWARDTYPE.REWARD_MANA)
            {
                // Mana keeps only 0_mana visible.
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    // The mana amount is written to the text(mana) label.
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        if (tran3.name == "text(mana)")
                        {
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }
                }
            }
            //우정pt갯수
            else if (Type == TreasureManager.REWARDTYPE.REWARD_FRIENDSHIP_POINT)
            {
                // Friendship points keep 0_FP and hide the other 0_ sections, including 0_WP.
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_FP")
                {
                    // The amount goes to the text(FP) label under 0_FP.
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        if (tran3.name == "text(FP)")
                        {
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }
                }
            }
            //쿠폰
            else if (Type == TreasureManager.REWARDTYPE.REWARD_COUPON)
            {
                // Coupons keep 0_coupon and hide all other sections.
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    // The coupon count is written to text(coupon).
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        if (tran3.name == "text(coupon)")
                        {
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }
                }
            }
            //트로피
            else if (Type == TreasureManager.REWARDTYPE.REWARD_TROPHY_POINT)
            {
                // Trophy points keep 0_Trophy and hide every other section.
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    Transform[] tran2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in tran2)
                    {
                        // The trophy label is named _Trophy, unlike the text(...) labels in the
                        // other sections, so renaming it in the prefab would leave the amount
                        // unwritten.
                        if (tran3.name == "_Trophy")
                        {
                            tran3.GetComponent<UILabel>().text = "+" + Index;
                        }
                    }
                }
            }
            //아이템
            else if (Type == TreasureManager.REWARDTYPE.REWARD_ITEM)
            {

                // The item branch hides every other section, 4_unit included, before filling
                // 3_item.
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    // This section is switched on explicitly, so it shows even if the prefab
                    // stores 3_item inactive.
                    tran.gameObject.SetActive(true);

                    // Grade later picks the rank frame prefab, and Item_level feeds the level
                    // label for drop items.
                    int Grade = 0;
                    int Item_level = 0;
                    string Name;

                    //아이템 컷 번호보다 큰 경우 드랍아이템을뽑아온다 
                    if (Index > SettingManager.instance.m_ItemCutNumber)
                    {
                        // Ids above SettingManager's m_ItemCutNumber are read from ItemManager's
                        // drop item cache, and ids at or below it from the use-item table. With a
                        // cut number of 1000, id 1001 is a drop item and id 1000 a use item. The
                        // lookup is repeated for each of the three fields.
                        Grade = ItemManager.instance.FindDropItemCacheInfo(Index).iItemRank;
                        Name = ItemManager.instance.FindDropItemCacheInfo(Index).szName;
                        Item_level = ItemManager.instance.FindDropItemCacheInfo(Index).iLevel;
                    }
                    else
                    {
                        Grade = TableManager.instance.GetUseItemTableOnStaticId(Index).iItemRank;
                        Name = TableManager.instance.GetUseItemTableOnStaticId(Index).szName;
                        Item_level = TableManager.instance.GetUseItemTableOnStaticId(Index).iLevel;
                    }

                    // Without true, an inactive icon child under 3_item would not be found and no
                    // frame would be built.
                    Transform[] trans2 = tran.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in trans2)
                    {
                        // This runs once for each active child named icon, adding one frame per
                        // such child.
                        if (tran3.name == "icon")
                        {
                            // The frame prefab path is built from the grade, so grade 3 loads
                            // Prefab/UI/ItemRank/3_Item_case. A grade with no matching prefab
                            // makes Resources.Load return null.
                            GameObject Prefab_Data_Sub = Resources.Load("Prefab/UI/ItemRank/" + Grade.ToString() + "_Item_case") as GameObject;
                            GameObject reward_setting_Sub = Instantiate(Prefab_Data_Sub, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                            // The frame is parented under the icon and reset to the prefab's local
                            // values, the same way as the outer box.
                            reward_setting_Sub.transform.parent = tran3.gameObject.transform;
                            reward_setting_Sub.transform.localPosition = Prefab_Data_Sub.gameObject.transform.localPosition;
                            reward_setting_Sub.transform.localScale = Prefab_Data_Sub.gameObject.transform.localScale;

                            // Here true is passed, so the level parts are found inside the new
                            // frame even when they are inactive.
                            Transform[] trans4 = reward_setting_Sub.GetComponentsInChildren<Transform>(true);
                            foreach (Transform tran5 in trans4)
                            {
                                //아이템 레벨설정
                                if (Index > SettingManager.instance.m_ItemCutNumber)
                                {
                                    // Drop items show their level as "@" plus the number, so level
                                    // 7 reads "@7". Use items instead hide info_level, and their
                                    // _Level label is left as the prefab has it.
                                    if (tran5.name == "_Level")
                                    {
                                        tran5.GetComponent<UILabel>().text = "@" + Item_level;
                                    }
                                }
                                else
                                {
                                    if (tran5.name == "info_level")
                                    {
                                        tran5.gameObject.SetActive(false);
                                    }
                                }
                            }
                            // The item image is applied to the icon transform after the frame has
                            // been added under it.
                            ItemManager.instance.SetDropItemImage(tran3, Index, -15f);
                        }
                    }

                }
            }
            //유닛
            else
            {
                // This final else takes every type not matched above, so any other REWARDTYPE
                // value is drawn as a unit, with Index used as a unit id.
                if (tran.name == "0_FP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_WP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_coupon")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_gem")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_Trophy")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "0_mana")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "1_coin")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "3_item_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "2_EXP")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit_N")
                {
                    tran.gameObject.SetActive(false);
                }
                if (tran.name == "4_unit")
                {
                    // The unit section is switched on explicitly, as in the item branch, so it
                    // shows even if the prefab stores it inactive.
                    tran.gameObject.SetActive(true);
                    UnitTable Unit_Table = TableManager.instance.GetUnitTableOnStaticId(Index);
                    // Only active children of 4_unit are searched for the icon.
                    Transform[] trans2 = tran.gameObject.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform tran3 in trans2)
                    {
                        if (tran3.name == "icon")
                        {
                            // The unit data is built locally, with the static id taken from Index
                            // and mastery and unit number both fixed at 1.
                            ArmyManager.UnitDto Unit_data = new ArmyManager.UnitDto();
                            Unit_data.iStaticUnitId = Index;
                            Unit_data.iUnitMastery = 1;
                            Unit_data.iUnitNumber = 1;

                            // ArmyManager builds the unit display on the icon object from this
                            // data.
                            GameObject Item_Make = ArmyManager.instance.Set_Unit_Equip_Case_Setting(tran3.gameObject, Unit_data, false, true, false);
                        }
                    }

                }
            }
        }
    }
    #endregion
}
