/// <summary>
/// Data row; iSlot and iNum are strings despite their prefix.
/// </summary>
public class HeroGrowthTable
{
	public int iUnitID = 0;
	public string szUnitName = null;
	public string iSlot = null;
	public string iNum = null;
	public int iGrowthUnitID = 0;
	public int iCost = 0;
}
