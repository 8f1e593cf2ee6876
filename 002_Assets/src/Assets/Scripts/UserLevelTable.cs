/// <summary>
/// Per-level row of ints plus a notice icon file name and a tip string. No value is checked or
/// derived here.
/// </summary>
public class UserLevelTable
{
	public int iLevel = 0;
	
	public int iNeedExp = 0;
	
	public int iGiftGemNum = 0;
	
	public int iMaxEnergy = 0;
	
	public int iComBDMax = 0;
	
	public int iFarmMax = 0;
	
	public int iManaCrystalMax = 0;
	
	public int iUserskillPoint = 0;
	
	public int iPopupMax = 0;
	
	public int iShortCutType = 0;

	public string szNoticeIconFile = null;
	
	public string szTip = null;
	
	public int iRelease = 0;
}
