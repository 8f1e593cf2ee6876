/// <summary>
/// Data row pairing an int key with a tip string; it has no behavior.
/// </summary>
public class GameTipTable
{
	public int iID = 0;

	public string szTip = null;
}
