/// <summary>
/// Data row; iUnitID and iReward hold strings despite their prefix, so any numeric use must parse
/// them.
/// </summary>
public class CollectionTable
{
    public int iID = 0;

    public string szName = null;

    public int iMenu = 0;

    public string szType = null;
    
    public string iUnitID = null;

    public int iUnitCountMax = 0;

    public string iReward = null;
   
    public int iComplete = 0;

    public int iRelease = 0;

}
