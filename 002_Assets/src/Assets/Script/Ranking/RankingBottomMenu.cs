/*
 * Switches the ranking bottom tab to the one set on this object. The new index is stored before
 * NowChoiceReleaseCheck runs. If the check fails, the former index is put back and a coming-soon
 * notice is shown instead.
 */
using UnityEngine;
using RANKING = RankingManager;

public class RankingBottomMenu : MonoBehaviour {
    public RANKING.RANKINGBOTTOMIDX RankingBottomIdx;

    private void OnClick()
    {
        RANKING.RANKINGBOTTOMIDX iFormerIdx = RANKING.instance.GetNowBottomIdx();

        RANKING.instance.SetNowRankMenuIdx(RANKING.instance.GetNowRankTopIdx(), RANKING.instance.GetNowModeIdx(), RankingBottomIdx);
        
        if (RANKING.instance.NowChoiceReleaseCheck() == true)
        {
            RANKING.instance.ShowRanking();
            RANKING.instance.SetMenuChoice(RankingBottomIdx);
        }
        else
        {
            RANKING.instance.SetNowRankMenuIdx(RANKING.instance.GetNowRankTopIdx(), RANKING.instance.GetNowModeIdx(), iFormerIdx);
            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.COMING_SOON, 0);
        }
    }
}
