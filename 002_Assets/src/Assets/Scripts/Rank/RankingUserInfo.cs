/*
 * Fills one ranking row from a Ranker record: rank label, profile picture, flag, nickname, rank
 * points and arena class icon, and gives the info button that user's id. The row uses the
 * own-player background when the ranker's id, as a string, equals the logged-in user key, and the
 * other-player background otherwise.
 */
using UnityEngine;

public class RankingUserInfo : MonoBehaviour
{
    public GameObject ObjRankingNumber;         //순위 표시 라벨
    public GameObject ObjRankingIcon;           //아레나 아이콘(클래스) 표시 이미지
    public GameObject ObjUserProfile;           //유저 프로필
    public GameObject ObjFlag;                  //유저 국가 국기
    public GameObject ObjUserNickName;          //유저 닉네임
    public GameObject ObjWinNumber;             //랭킹 포인트
    public GameObject ObjLoseNumber;            //패배 횟수
    public GameObject ObjEnemyRankBack;         //랭커 백그라운드에 배치
    public GameObject ObjMyRankBack;            //자기자신 백그라운드에 배치
    public GameObject ObjBtInfo;

    public RankingUserInfo ()
    {

    }
    //랭커정보를 받아와서 뿌려줌.
    public void InitUserInfo(RankingManager.Ranker userDto)
    {
        ObjRankingNumber.GetComponent<UILabel> ().text = userDto.iRank.ToString();
        //랭커 자신일 경우 자신의 유저정보를 할당해줌(이미지)
        if (userDto.iUserId.ToString().Equals(UserManager.instance.GetUserKey()))
        {
            // The own row uses the avatar held by UserManager instead of a streamed friend image.
            ImageStreamManager.instance.ChangeTexture( ObjUserProfile.gameObject, UserManager.instance.GetAvataImage());

            ObjEnemyRankBack.SetActive(false);
            ObjMyRankBack.SetActive(true);
        }
        else
        {
            ObjEnemyRankBack.SetActive(true);
            ObjMyRankBack.SetActive(false);
            ImageStreamManager.instance.SetFriendImage(ObjUserProfile, userDto.hub_uid, userDto.iInflowType);
        }
        ImageStreamManager.instance.SetFlagImage(ObjFlag.gameObject, userDto.szCountry);

        //아레나 클래스 정보(급 정보) 설정
        if (userDto.iRank > RankingManager.instance.RankingMaxCutNumber)
        {
            // This runs after the rank label is set, so the label keeps the true rank. With a cut
            // of 100 and rank 250, the label shows 250 but the class icon uses 100.
            userDto.iRank = RankingManager.instance.RankingMaxCutNumber;
        }

        // The class icon depends on both the clamped rank and the current total ranker count.
        RankingManager.instance.ViewArenaClass(ObjRankingIcon.gameObject, System.Convert.ToInt32(userDto.iRank), RankingManager.instance.GetNowRankTotalRanker());
        
        ObjUserNickName.GetComponent<UILabel>().text = userDto.szNickname;
        ObjWinNumber.GetComponent<UILabel>().text = userDto.iRankPoint.ToString();
        // Stores this user's id so a later click can ask for that user's details.
        ObjBtInfo.GetComponent<RankingInfo_Click>().SetRequestUserInfoId( userDto.iUserId);
    }
}
