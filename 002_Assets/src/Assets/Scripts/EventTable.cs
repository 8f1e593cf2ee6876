//이벤트
public class EventTable
{
	public int iID = 0;
	
	public string szTitle = null;
	
	public int iCategory = 0;
	
	/// <summary>
	/// iEventType and iDay have no initializer, but C# fields still start at 0.
	/// </summary>
	public int iEventType;
	
	public int iDay;
	
	public int iStartMonth = 0;
	
	public int iStartDate = 0;

	/// <summary>
	/// Start and end times are strings, while the months and dates are ints.
	/// </summary>
	public string iStartTime = null;
	
	public int iEndMonth = 0;
	
	public int iEndDate = 0;
	
	public string iEndTime = null;
	
	public int iStartScene = 0;
	
	public int iWinScene = 0;
	
	public string iEnemyTip = null;

	public string szVSname = null;
	
	public int iWaveNum = 0;
	
	/// <summary>
	/// iDroplistID and iDroplistNum hold strings despite their prefix.
	/// </summary>
	public string iDroplistID = null;
	
	public string iDroplistNum = null;
	
	public string szStageImage = null;
	
	public string szBgImage = null;
	
	public int iRewardExp = 0;
	
	public int iManaCost = 0;

	public int iStageLevel = 0;

	/// <summary>
	/// This is an int flag, not a bool.
	/// </summary>
	public int bRelease = 0;
}
