/// <summary>
/// Data row of nine int fields, all defaulting to 0. iLVupEXPSum is stored as given rather than
/// summed here.
/// </summary>
public class HeroExpTable
{
    public int iType = 0;

    public int iLV = 0;

    public int iLVupEXP = 0;

    public int iLVupEXPSum = 0;

    public int iCost = 0;

	public int iAddATT = 0;
	public int iAddSpell = 0;
	public int iAddHP = 0;
	public int iAddSPD = 0;
}
