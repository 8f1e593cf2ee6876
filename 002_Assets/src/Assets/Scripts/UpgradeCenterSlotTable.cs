/// <summary>
/// iSlotExp and iSlotExpSum are floats despite their prefix; every other field is an int.
/// </summary>
public class UpgradeCenterSlotTable
{
	public int iSlotID = 0;

	public int iOpenSlotLv = 0;

	public float iSlotExp = 0;

	public float iSlotExpSum = 0;
	
	public int iOpenSlotGem = 0;

	public int iSlotNum = 0;
}
