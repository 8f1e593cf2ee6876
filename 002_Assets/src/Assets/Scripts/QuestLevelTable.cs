/// <summary>
/// Quest row of public fields with zero or null defaults. iReward is a string despite its prefix,
/// and bRelease is an int flag. iNextQuest and iNextScene are plain ints that nothing here checks.
/// </summary>
public class QuestLevelTable
{
	public int iID = 0;

	public string szTitle = null;

	public int iLevel = 0;

	public int iNextQuest = 0;

	public int iType = 0;

	public string szType = null;

	public int iCount = 0;

	public int iBuilding = 0;

	public int iGrain = 0;

	public int iUnit = 0;

	public int iMagic = 0;

	public int iStageID = 0;
	public string iReward = null;

	public string szQuestIcon = null;

	public int iNpc = 0;

	public string szNpcSay = null;

	public string szQuestContent = null;

	public int iNextScene = 0;

	public int bRelease = 0;

    
}
