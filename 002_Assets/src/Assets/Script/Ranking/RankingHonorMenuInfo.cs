/*
 * Fills the player's ranking summary for one arena mode: the percentage, the rank number, the
 * arena image and the class icon.
 */
using UnityEngine;
using RANKING = RankingManager;

public class RankingHonorMenuInfo : MonoBehaviour {
    public GameObject ObjRankPercent;
    public GameObject ObjRankNumber;
    public GameObject ObjRankTarenImg;
    public GameObject ObjRankLonrensiaImg;
    public GameObject ObjRankIcon; 

    public void SetInitMenuInfo( RankingManager.MODEIDX idx )
    {
        ObjRankPercent.GetComponent<UILabel>().text = RANKING.instance.GetRankerPercentage((int)idx);//백분율

        int iArenaNumber = RANKING.instance.GetMyArenaRank((int)idx);

        // A rank above RankingMaxCutNumber shows the cut number itself, so with a cut of 1000 a
        // rank of 1500 shows "1000". A zero or negative rank shows "-".
        if (iArenaNumber > RANKING.instance.RankingMaxCutNumber)
        {
            ObjRankNumber.GetComponent<UILabel>().text = RANKING.instance.RankingMaxCutNumber.ToString();
        }
        else if (iArenaNumber <= 0)
        {
            ObjRankNumber.GetComponent<UILabel>().text = "-";
        }
        else
        {
            ObjRankNumber.GetComponent<UILabel>().text = iArenaNumber.ToString();
        }


        // Only the two arena modes toggle the images; any other mode leaves both images as they
        // were.
        switch (idx)
        {
            case RANKING.MODEIDX.ARENAOFTAREN :
                ObjRankTarenImg.gameObject.SetActive(true);
                ObjRankLonrensiaImg.gameObject.SetActive(false);
                break;
            case RANKING.MODEIDX.ARENAOFRORENSIA :
                ObjRankTarenImg.gameObject.SetActive(false);
                ObjRankLonrensiaImg.gameObject.SetActive(true);
                break;
        }

        //AREA
        RANKING.instance.ViewArenaClass(ObjRankIcon.gameObject, RankingManager.instance.GetMyArenaRank((int)idx) , RankingManager.instance.GetArenaTotalRanker( (int)idx ) );

    }

}
