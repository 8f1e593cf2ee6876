/// <summary>
/// Data row of five ints and one name string; it has no behavior.
/// </summary>
public class StoryNodeTable
{
	public int iID = 0;

	public string szNodeName = null;

	public int iStartScene = 0;

	public int iNodeImage = 0;
	
	public int iStageNumber = 0;
	
	public int bRelease = 0;
	
}
