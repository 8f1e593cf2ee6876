/// <summary>
/// Data row of public fields. iNetIncome is stored on its own and is not computed from iGetCoin and
/// iInvestCoin here. ImageIndex and ImageFile lack the prefixes that the other fields use.
/// </summary>
public class GrainTable
{
    public int iID = 0;

    public int ImageIndex = 0;

    public string szFileName = null;

    public string szName = null;

    public int iLevel = 0;

    public int iProduceTime = 0;

    public int iInvestCoin = 0;

    public int iGetCoin = 0;

    public int iNetIncome = 0;

    public int iOpenConditon = 0;

    public int iOpenGrain = 0;

    public string ImageFile = null;

    public string szContent = null;

    public int iRelease = 0;
}
