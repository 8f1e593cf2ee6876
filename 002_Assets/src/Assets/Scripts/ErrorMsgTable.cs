/// <summary>
/// Pairs an int key with one message string, both empty by default.
/// </summary>
public class ErrorMsgTable
{
	public int iID = 0;
	
	public string strMsg = null;
}
