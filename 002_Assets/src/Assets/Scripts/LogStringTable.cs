/// <summary>
/// Data row; iRewardTitle and iLogText hold strings despite their prefix.
/// </summary>
public class LogStringTable
{
	public int iLogType = 0;

	public int iMsgType = 0;

    public string iRewardTitle = null;

    public string iLogText = null;
   
    public int iRelease = 0;

}
