/// <summary>
/// Holds one arena row as public fields that start at zero or null. There are no methods, so
/// nothing here checks ranges or keeps the win, lose and streak values consistent with each other.
/// </summary>
public class ArenaTable 
{
	public int iID = 0;
	
	public string szArenaName = null;

	public int iLv = 0;
	
	public string szWarType = null;

	public int iWarType = 0;

	public int iManaCost = 0;
	
	public string szArenaImageMain = null;
	
	public string szArenaImageSub = null;
	
	public string szArenaBgImage = null;

	public int iTrophyWin = 0;

	public int iTrophyLose = 0;

	public int iTrophyStreak = 0;

	public int iDownMatchPoint_Win = 0;

	public int iTopMatchPoint_Win = 0;
	
	public int iDownMatchPoint_Lose = 0;
	
	public int iTopMatchPoint_Lose = 0;
	
	public int iMatchPointStreak = 0;

	public int iDownRankPointWin = 0;
	
	public int iTopRankPointWin = 0;
	
	public int iDownRankPointLose = 0;
	
	public int iTopRankPointLose = 0;
	
	public int iRankPointStreak = 0;

	/// <summary>
	/// This flag is stored as an int rather than a bool, so callers test it against a number.
	/// </summary>
	public int bRelease = 0;

}
