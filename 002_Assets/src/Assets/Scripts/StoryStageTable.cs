/// <summary>
/// Stage row of public fields. iEnemyTip, iDroplistID and iDroplistNum are strings despite their
/// prefix, and bRelease is an int flag. The next-stage and scene ids are plain ints that nothing
/// here checks.
/// </summary>
public class StoryStageTable
{
	public int iID = 0;

	public int iNextID = 0;

	public int iZone = 0;

	public string szTitle = null;

	public int iNode = 0;

	public int iStartScene = 0;

	public int iLoseScene = 0;

	public int iWinScene = 0;

	public string iEnemyTip = null;

	public string szVSname = null;

	public int iWaveNum = 0;

	public string iDroplistID = null;

    public string iDroplistNum = null;

	public string szStageImage = null;

	public string szBgImage = null;

	public int iRewardExp = 0;

	public int iManaCost = 0;

	public int bRelease = 0;
}
