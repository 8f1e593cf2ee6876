/*
 * A tab button in the ranking screen's top menu. On click it writes its own MenuIdx into the
 * manager's current menu selection and asks the manager whether that choice is allowed. If
 * allowed, it switches mode and shows either the ranking list or the reward view. If not, it puts
 * the earlier mode index back and shows a coming-soon notice. Other code drives its on/off look
 * and alarm marker through the public toggle methods.
 */
using UnityEngine;

public class RankingTopMenu_Click : MonoBehaviour {

    [SerializeField]
    public RankingManager.MODEIDX			MenuIdx;
    [SerializeField]
    public GameObject						ObjOn				= null;
    [SerializeField]
    public GameObject						ObjOff				= null;
    [SerializeField]
    public GameObject                       ObjAlarm             = null;

    /// <summary>
    /// Starts in the off look; ObjOn and ObjOff default to null, so both must be assigned in the
    /// inspector.
    /// </summary>
    void Awake() {
        ObjOn.SetActive(false);
        ObjOff.SetActive(true);
    }

    void OnClick() {

        // Keeps the mode in effect before this click so it can be put back if the choice is
        // rejected.
        RankingManager.MODEIDX	ChoiceIdx	= RankingManager.instance.GetNowModeIdx();

        // The selection is written before NowChoiceReleaseCheck runs, and only the middle index
        // changes; the top and bottom indices are read back and passed through unchanged.
        RankingManager.instance.SetNowRankMenuIdx(RankingManager.instance.GetNowRankTopIdx(),
                                                  MenuIdx,
                                                  RankingManager.instance.GetNowBottomIdx());

        if (RankingManager.instance.NowChoiceReleaseCheck() == true) {
            RankingManager.instance.RankingModeChoice(MenuIdx);


            // Rank type 0 shows the ranking list and 1 shows the rewards; any other value switches
            // the mode but shows nothing.
            if (RankingManager.instance.GetRankType() == 0)
                RankingManager.instance.ShowRanking();
            else if (RankingManager.instance.GetRankType() == 1)
                RankingManager.instance.ShowRankReward();
        }
        else {

            // Undoes the write above by restoring ChoiceIdx, again keeping the top and bottom
            // indices.
            RankingManager.instance.SetNowRankMenuIdx(RankingManager.instance.GetNowRankTopIdx(),
                                                      ChoiceIdx,
                                                      RankingManager.instance.GetNowBottomIdx());

            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
        }
    }

    public void Set_MenuIdx(RankingManager.MODEIDX idx) {
        MenuIdx = idx;
    }

    public void TopMenuClickOn() {
        ObjOn.SetActive(true);
        ObjOff.SetActive(false);
    }

    public void TopMenuClickOff() {
        ObjOn.SetActive(false);
        ObjOff.SetActive(true);
    }

    public void TopMenuAlarmOn() {
        ObjAlarm.SetActive(true);
    }

    public void TopMenuAlarmOff() {
        ObjAlarm.SetActive(false);
    }
}
