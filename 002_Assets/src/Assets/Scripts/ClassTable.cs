/// <summary>
/// Data row of public fields; fClassRate is the only float and defaults to 0.
/// </summary>
public class ClassTable
{
    public int iID = 0;

    public string szFilname = null;

    public string szClassName = null;

    public int iCalssNum = 0;

    public float fClassRate = 0;
}
