/// <summary>
/// Plain data row whose public fields default to zero or null; it has no behavior.
/// </summary>
public class BirthStoneTable
{
    public int iMonth = 0;

    public string szFileName = null;

    public string szName = null;

    public int iGetNum = 0;

    public int iRewardType = 0;
    public int iRewardParam = 0;

    public int iRelease = 0;
}
