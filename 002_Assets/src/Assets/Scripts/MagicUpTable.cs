/// <summary>
/// Data row of six int fields, all defaulting to 0.
/// </summary>
public class MagicUpTable
{
    public int iID = 0;

	public int iMasteryType = 0;

	public int iMagicMastery = 0;

    public int iCost = 0;

    public int iGem = 0;

    public int iTime = 0;

}
