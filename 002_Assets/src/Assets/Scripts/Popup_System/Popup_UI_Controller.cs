/*
 * Builds quest popups by cloning three frame prefabs under the shared popup frame and registering
 * each clone with Ui_Link. Each call then stores the quest id in m_Static_Number and applies the
 * mode style. The quest card is filled by walking its transforms and matching child names to write
 * title, contents and progress text, drawn from a quest table entry and a QuestManager.QuestDto
 * record. The mode chooses the progress text, which of the two header objects is hidden, the
 * button layout and the back style. In Set_Popup_Quest, finish modes also add a completion frame
 * and a delayed sound.
 */
using UnityEngine;
using JsonFx.Json;



public partial class Popup_UI_Controller : MonoBehaviour
{
    /// <summary>
    /// Shows a sub-quest popup whose reward comes from the caller's RewardCoin and RewardItemid
    /// rather than from a lookup by quest id. Only the four QUEST_SUB modes fill in content. Any
    /// other mode still gets the cloned frames, the mode style and the main bar call, but its card
    /// keeps the prefab's text. Unlike Set_Popup_Quest, it sets no localized fonts or reward label,
    /// and a finish adds no completion frame or sound.
    /// </summary>
    public void Set_Popup_Quest_Special(Popup_Mode_Style Popup_Mode, int QuestID, int RewardCoin, int RewardItemid )
    {

        //팝업 사운드
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTOPEN,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        // Despite its name this is the scene object that every clone becomes a child of. All cards
        // of one popup share it.
        GameObject Ui_Controller = Ui_Link.instance.m_Popup_Frame;

        GameObject Popup_Basic = Ui_Link.instance.m_Popup_Quest_Frame;
        // The spawn position and rotation are provisional. The parent is set next, and then
        // localPosition and localScale are copied from the prefab, so the clone sits where the
        // prefab sits relative to its own parent. Rotation is not copied, so the clone keeps the
        // rotation given here.
        GameObject Popup_Basic_Card = Instantiate(Popup_Basic, new Vector3(0f, 0f, 0.0001f),
           Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        // Setting transform.parent keeps the world position. The localPosition and localScale
        // copies must therefore come after this line; done before, they would be converted to
        // different local values when the parent changes.
        Popup_Basic_Card.transform.parent = Ui_Controller.transform;
        Popup_Basic_Card.transform.localPosition = Popup_Basic.gameObject.transform.localPosition;
        Popup_Basic_Card.transform.localScale = Popup_Basic.gameObject.transform.localScale;

        // The back frame is cloned and placed with the same three steps as the quest card.
        GameObject Popup_Back = Ui_Link.instance.m_Popup_Back_Frame;
        GameObject Popup_Back_Card = Instantiate(Popup_Back, new Vector3(0f, 0f, 0.0001f),
           Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        Popup_Back_Card.transform.parent = Ui_Controller.transform;
        Popup_Back_Card.transform.localPosition = Popup_Back.gameObject.transform.localPosition;
        Popup_Back_Card.transform.localScale = Popup_Back.gameObject.transform.localScale;

        // The quest back frame is the third clone, placed the same way.
        GameObject Quest_Back = Ui_Link.instance.m_Popup_Quest_Back_Frame;
        GameObject Quest_Back_Card = Instantiate(Quest_Back, new Vector3(0f, 0f, 0.0001f),
           Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        Quest_Back_Card.transform.parent = Ui_Controller.transform;
        Quest_Back_Card.transform.localPosition = Quest_Back.gameObject.transform.localPosition;
        Quest_Back_Card.transform.localScale = Quest_Back.gameObject.transform.localScale;


        // Each clone is passed to Set_Popup_Card in creation order: the quest card, then the back,
        // then the quest back.
        Ui_Link.instance.Set_Popup_Card(Popup_Basic_Card);
        Ui_Link.instance.Set_Popup_Card(Popup_Back_Card);
        Ui_Link.instance.Set_Popup_Card(Quest_Back_Card);

        // The quest id is kept in a field, so it outlives this call and holds this id until the
        // next popup overwrites it.
        m_Static_Number = QuestID;
        // The mode style is applied before any content is written. The button and back style calls
        // further down come after it.
        SetModeStyle(Popup_Mode);

        if(Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_START ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_ING ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_FINISH)
        {

            // As supplies the title, contents and target count. Bs supplies the current count.
            // Their fields are read without a check, so the id must resolve in the sub-quest
            // cache, and also in the progress records for the ING and FINISH modes.
            QuestSubTable As = QuestManager.instance.FindQuestSubCacheInfo(QuestID);
            QuestManager.QuestDto Bs = QuestManager.instance.GetSubQuestInfoStaticId(QuestID);

            // GetComponentsInChildren includes the card's root and skips inactive objects, so a
            // label inactive in the prefab is never matched. A name that is absent silently leaves
            // the prefab text. A matching object without a UILabel throws a
            // NullReferenceException.
            Transform[] ts = Popup_Basic_Card.GetComponentsInChildren<Transform>();
            foreach (Transform child in ts)
            {
                if (child.name == "_Title")
                {
                    // Text is assigned without the font localization that Set_Popup_Quest applies
                    // after the same assignment.
                    child.GetComponent<UILabel>().text = As.szTitle;
                }
                if (child.name == "_Contents")
                {
                    child.GetComponent<UILabel>().text = As.szQuestContent;
                }
            }

            // The reward display uses the coin amount and item id exactly as passed in; nothing is
            // looked up by QuestID here.
            SetQuestRewardImage_Spaical(Popup_Basic_Card, RewardCoin, RewardItemid); 

            // BUY and START share one layout here: zero progress and two buttons.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_START)
            {
                // Children are collected again. Nothing was deactivated in the first pass, so this
                // is the same set.
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // Progress is always shown as zero here, whatever Bs holds. For example, a
                        // target As.iCount of 5 gives "0 / 5".
                        child2.GetComponent<UILabel>().text = "0" + " / " + As.iCount;                        
                    }

                    if (child2.name == "_Main_title_complete")
                    {
                        // This hides the completed header and leaves the quest header visible.
                        // FINISH does the opposite.
                        child2.gameObject.SetActiveRecursively(false);
                    }
                }

                // TWO_BUTTON_OK_CANCEL is paired with the TWOBUTTON back. The button mode and the
                // back style are set together, so a change to one needs the matching change to the
                // other.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.TWO_BUTTON_OK_CANCEL);
                SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
            }
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_ING)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // Current over target. For example, Bs.iCount 3 and As.iCount 5 give "3 /
                        // 5".
                        child2.GetComponent<UILabel>().text = Bs.iCount + " / " + As.iCount;
                    }
                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }
                }

                // An in-progress sub quest gets the delete button layout on a one-button back.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.QUEST_DELETE_BUTTON);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            // The finish count is not clamped here. Bs.iCount 7 with As.iCount 5 shows "7 / 5",
            // unlike the main and level finish branches.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_FINISH)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        child2.GetComponent<UILabel>().text = Bs.iCount + " / " + As.iCount;
                    }
                    if (child2.name == "_Main_title_quest")
                    {
                        // The quest header is hidden so that only the completed header shows.
                        child2.gameObject.SetActiveRecursively(false);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
        }

        // This runs for every mode, including those that filled no content. Set_Popup_Quest makes
        // no such call.
        Game_Ui_Controller.instance.MainBar_Down_Button();

    }
    /// <summary>
    /// Shows a sub, main or level quest popup for Static_Number. All content comes from tables
    /// looked up by that id, and the reward image is chosen by quest mode and id. Each group reads
    /// its own table entry and progress record, sets title and contents with localized fonts, and
    /// labels Label(info) with the TB_QUEST_REWARD key. The exact mode then sets the count text,
    /// the hidden header, the buttons and the back style. A mode outside the three groups gets only
    /// the cloned frames and the mode style.
    /// </summary>
    public void Set_Popup_Quest(Popup_Mode_Style Popup_Mode, int Static_Number)
    {

        //팝업 사운드
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTOPEN,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // All clones below, including the completion frame in finish modes, become children of
        // this frame.
        GameObject Ui_Controller = Ui_Link.instance.m_Popup_Frame;

        GameObject Popup_Basic = Ui_Link.instance.m_Popup_Quest_Frame;
        // The clone is placed the same way as in Set_Popup_Quest_Special: parent first, then the
        // local position and scale copied from the prefab.
        GameObject Popup_Basic_Card = Instantiate(Popup_Basic, new Vector3(0f, 0f, 0.0001f),
           Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        Popup_Basic_Card.transform.parent = Ui_Controller.transform;
        Popup_Basic_Card.transform.localPosition = Popup_Basic.gameObject.transform.localPosition;
        Popup_Basic_Card.transform.localScale = Popup_Basic.gameObject.transform.localScale;

        GameObject Popup_Back = Ui_Link.instance.m_Popup_Back_Frame;
        GameObject Popup_Back_Card = Instantiate(Popup_Back, new Vector3(0f, 0f, 0.0001f),
           Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        Popup_Back_Card.transform.parent = Ui_Controller.transform;
        Popup_Back_Card.transform.localPosition = Popup_Back.gameObject.transform.localPosition;
        Popup_Back_Card.transform.localScale = Popup_Back.gameObject.transform.localScale;

        GameObject Quest_Back = Ui_Link.instance.m_Popup_Quest_Back_Frame;
        GameObject Quest_Back_Card = Instantiate(Quest_Back, new Vector3(0f, 0f, 0.0001f),
           Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
        Quest_Back_Card.transform.parent = Ui_Controller.transform;
        Quest_Back_Card.transform.localPosition = Quest_Back.gameObject.transform.localPosition;
        Quest_Back_Card.transform.localScale = Quest_Back.gameObject.transform.localScale;


        // All three cards are registered before any content is written, in the same order as in
        // Set_Popup_Quest_Special.
        Ui_Link.instance.Set_Popup_Card(Popup_Basic_Card);
        Ui_Link.instance.Set_Popup_Card(Popup_Back_Card);
        Ui_Link.instance.Set_Popup_Card(Quest_Back_Card);

        // The field keeps this id after the call, until another popup replaces it.
        m_Static_Number = Static_Number;
        SetModeStyle(Popup_Mode);

        if(Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_START ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_ING ||
            Popup_Mode == Popup_Mode_Style.QUEST_SUB_FINISH)
        {

            // Both lookups are read without a check, so the id must exist in the sub-quest cache
            // and in the progress records.
            QuestSubTable As = QuestManager.instance.FindQuestSubCacheInfo(Static_Number);
            QuestManager.QuestDto Bs = QuestManager.instance.GetSubQuestInfoStaticId(Static_Number);

            Transform[] ts = Popup_Basic_Card.GetComponentsInChildren<Transform>();
            foreach (Transform child in ts)
            {
                if (child.name == "_Title")
                {
                    child.GetComponent<UILabel>().text = As.szTitle;
                    // The font is localized right after the text is set on the same label.
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }
                if (child.name == "_Contents")
                {
                    child.GetComponent<UILabel>().text = As.szQuestContent;
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }

                if (child.name == "Label(info)")
                {
                    // Label(info) receives a localization key rather than literal text. Sub modes
                    // set it again in their second pass.
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                }
            }

            // The reward image is resolved from the quest id under SUB_QUEST, not from explicit
            // reward values.
            SetQuestRewardImage(Popup_Basic_Card, QUEST_MODE.SUB_QUEST, Static_Number); 

            // Here START shows real progress with a single OK button, while
            // Set_Popup_Quest_Special treats START like BUY.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_START)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // For example, Bs.iCount 2 and As.iCount 4 give "2 / 4".
                        child2.GetComponent<UILabel>().text = Bs.iCount + " / " + As.iCount;
                    }

                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            // BUY ignores the progress record and always shows zero over the target, with two
            // buttons on a two-button back.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        child2.GetComponent<UILabel>().text = "0" + " / " + As.iCount;
                    }
                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.TWO_BUTTON_OK_CANCEL);
                SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
            }
            // In progress: live count, delete button and a one-button back, the same as the
            // special variant.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_ING)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        child2.GetComponent<UILabel>().text = Bs.iCount + " / " + As.iCount;
                    }
                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.QUEST_DELETE_BUTTON);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            // The finish modes of all three groups share the same pattern: a delayed completion
            // sound, a fourth completion frame clone, the quest header hidden and the finish
            // button.
            if (Popup_Mode == Popup_Mode_Style.QUEST_SUB_FINISH)
            {
                //퀘스트 사운드
                Sound_Effect_Manager_fix.instance.SoundDelay(
                    Sound_Effect_Manager_fix.instance.m_fQuestCompleteMarkDelay,
                    Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETEMARK,
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                // The completion frame is cloned and registered like the first three. It is not a
                // child of the quest card, so the transform scan below does not see it.
                GameObject Quest_Back2 = Ui_Link.instance.m_Popup_Complete_Frame;
                GameObject Quest_Back_Card2 = Instantiate(Quest_Back2, new Vector3(0f, 0f, 0.0001f),
                   Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                Quest_Back_Card2.transform.parent = Ui_Controller.transform;
                Quest_Back_Card2.transform.localPosition = Quest_Back2.gameObject.transform.localPosition;
                Quest_Back_Card2.transform.localScale = Quest_Back2.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(Quest_Back_Card2);

                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // The sub-quest finish count is not clamped. Bs.iCount 6 with As.iCount 5
                        // shows "6 / 5".
                        child2.GetComponent<UILabel>().text = Bs.iCount + " / " + As.iCount;
                    }
                    // On finish the quest header is hidden and the completed header stays visible.
                    if (child2.name == "_Main_title_quest")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
        } 
        else if (Popup_Mode == Popup_Mode_Style.QUEST_MAIN_START ||
            Popup_Mode == Popup_Mode_Style.QUEST_MAIN_ING ||
            Popup_Mode == Popup_Mode_Style.QUEST_MAIN_FINISH)
        {
            // Main quests read their static entry from TableManager and their progress from
            // QuestManager. Both must exist for the id, because their fields are read directly.
            QuestMainTable QMT = TableManager.instance.GetQuestMainTableOnStaticID(Static_Number);

            QuestManager.QuestDto QDT = QuestManager.instance.GetMainQuestInfoStaticId(Static_Number);


            Transform[] ts = Popup_Basic_Card.GetComponentsInChildren<Transform>();
            foreach (Transform child in ts)
            {
                if (child.name == "_Title")
                {
                    child.GetComponent<UILabel>().text = QMT.szTitle;
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }
                if (child.name == "_Contents")
                {
                    child.GetComponent<UILabel>().text = QMT.szQuestContent;
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }

                if (child.name == "Label(info)")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                }
            }

            // The reward image is resolved under MAIN_QUEST for the same id.
            SetQuestRewardImage(Popup_Basic_Card, QUEST_MODE.MAIN_QUEST, Static_Number); 

            // START and ING produce the same count text, header and buttons. The ING pass also
            // sets Label(info) a second time.
            if (Popup_Mode == Popup_Mode_Style.QUEST_MAIN_START)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // For example, QDT.iCount 1 and QMT.iCount 3 give "1 / 3".
                        child2.GetComponent<UILabel>().text = QDT.iCount + " / " + QMT.iCount;
                    }

                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            // An in-progress main quest gets a single OK button, not the delete button that sub
            // quests get.
            if (Popup_Mode == Popup_Mode_Style.QUEST_MAIN_ING)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        child2.GetComponent<UILabel>().text = QDT.iCount + " / " + QMT.iCount;
                    }
                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);

            }
            // This follows the sub finish pattern, but the count is clamped below.
            if (Popup_Mode == Popup_Mode_Style.QUEST_MAIN_FINISH)
            {
                //퀘스트 사운드
                Sound_Effect_Manager_fix.instance.SoundDelay(
                    Sound_Effect_Manager_fix.instance.m_fQuestCompleteMarkDelay,
                    Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETEMARK,
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                GameObject Quest_Back2 = Ui_Link.instance.m_Popup_Complete_Frame;
                GameObject Quest_Back_Card2 = Instantiate(Quest_Back2, new Vector3(0f, 0f, 0.0001f),
                   Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                Quest_Back_Card2.transform.parent = Ui_Controller.transform;
                Quest_Back_Card2.transform.localPosition = Quest_Back2.gameObject.transform.localPosition;
                Quest_Back_Card2.transform.localScale = Quest_Back2.gameObject.transform.localScale;
                // The completion card is registered right after placement, before the quest card's
                // labels are edited.
                Ui_Link.instance.Set_Popup_Card(Quest_Back_Card2);
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // Progress above the target is capped at the target. QDT.iCount 7 with
                        // QMT.iCount 5 shows "5 / 5", while 4 shows "4 / 5".
                        if(QDT.iCount > QMT.iCount)
                          child2.GetComponent<UILabel>().text = QMT.iCount + " / " + QMT.iCount;
                        else
                          child2.GetComponent<UILabel>().text = QDT.iCount + " / " + QMT.iCount;
                    }
                    if (child2.name == "_Main_title_quest")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
        }
        else if (Popup_Mode == Popup_Mode_Style.QUEST_LEVEL_START ||
            Popup_Mode == Popup_Mode_Style.QUEST_LEVEL_ING ||
            Popup_Mode == Popup_Mode_Style.QUEST_LEVEL_FINISH)
        {
            // Level quests use their own table and the GetLevelQusetInfoStaticId progress lookup.
            // Both entries must exist for the id.
            QuestLevelTable QLT = TableManager.instance.GetQuestLevelTableOnStaticID(Static_Number);
            QuestManager.QuestDto QDT = QuestManager.instance.GetLevelQusetInfoStaticId(Static_Number);

            Transform[] ts = Popup_Basic_Card.GetComponentsInChildren<Transform>();
            foreach (Transform child in ts)
            {
                if (child.name == "_Title")
                {
                    child.GetComponent<UILabel>().text = QLT.szTitle;
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }
                if (child.name == "_Contents")
                {
                    child.GetComponent<UILabel>().text = QLT.szQuestContent;
                    LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                }

                if (child.name == "Label(info)")
                {
                    LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                }
            }

            // Level quests request their reward image under QUEST_MODE.EVENT_QUEST.
            SetQuestRewardImage(Popup_Basic_Card, QUEST_MODE.EVENT_QUEST, Static_Number); 
            // START and ING differ only in which branch runs; both show live progress with a
            // single OK button.
            if (Popup_Mode == Popup_Mode_Style.QUEST_LEVEL_START)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        // For example, QDT.iCount 0 and QLT.iCount 10 give "0 / 10".
                        child2.GetComponent<UILabel>().text = QDT.iCount + " / " + QLT.iCount;
                    }

                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
            if (Popup_Mode == Popup_Mode_Style.QUEST_LEVEL_ING)
            {
                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                        child2.GetComponent<UILabel>().text = QDT.iCount + " / " + QLT.iCount;
                    }
                    if (child2.name == "_Main_title_complete")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_OK);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);

            }
            // The level finish matches the main finish: delayed sound, completion frame, clamped
            // count and the finish button.
            if (Popup_Mode == Popup_Mode_Style.QUEST_LEVEL_FINISH)
            {
                //퀘스트 사운드
                Sound_Effect_Manager_fix.instance.SoundDelay(
                    Sound_Effect_Manager_fix.instance.m_fQuestCompleteMarkDelay,
                    Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_QUESTCOMPLETEMARK,
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

                GameObject Quest_Back2 = Ui_Link.instance.m_Popup_Complete_Frame;
                GameObject Quest_Back_Card2 = Instantiate(Quest_Back2, new Vector3(0f, 0f, 0.0001f),
                   Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
                Quest_Back_Card2.transform.parent = Ui_Controller.transform;
                Quest_Back_Card2.transform.localPosition = Quest_Back2.gameObject.transform.localPosition;
                Quest_Back_Card2.transform.localScale = Quest_Back2.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(Quest_Back_Card2);

                Transform[] ts2 = Popup_Basic_Card.GetComponentsInChildren<Transform>();
                foreach (Transform child2 in ts2)
                {
                    if (child2.name == "_Count")
                    {
                         // The same clamp as the main quests: QDT.iCount 12 with QLT.iCount 10
                         // shows "10 / 10".
                         if(QDT.iCount > QLT.iCount)
                           child2.GetComponent<UILabel>().text = QLT.iCount + " / " + QLT.iCount;
                         else
                           child2.GetComponent<UILabel>().text = QDT.iCount + " / " + QLT.iCount;
                    }
                    if (child2.name == "_Main_title_quest")
                    {
                        child2.gameObject.SetActiveRecursively(false);
                    }

                    if (child2.name == "Label(info)")
                    {
                        LocalizeManager.instance.SetLocalTextKey(child2.gameObject, String_Define.T_String.TB_QUEST_REWARD);
                    }
                }

                // Every finish mode, in each group, uses ONE_BUTTON_QUEST_FINISH on a one-button
                // back.
                SetViewButtonMode(Popup_UI_Controller.Button_Mode.ONE_BUTTON_QUEST_FINISH);
                SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
            }
        }
    }
}
