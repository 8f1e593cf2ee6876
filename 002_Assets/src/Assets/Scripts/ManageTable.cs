/// <summary>
/// Single row with no key field; iCombineMultiple and iFriendGift are strings, so any numbers in
/// them must be parsed.
/// </summary>
public class ManageTable
{
    public int iFriendshipPoint = 0;
    public int iGiveHonorPointAlliance = 0;
    public int iFriendshipGachaCost = 0;
    public int iGemGachaCost = 0;
    public int iStraightGachaCost = 0;
    public string iCombineMultiple = null;
    public string iFriendGift = null;
    public int FriendHirePt = 0;
    public int RandomHirePt = 0;
}
