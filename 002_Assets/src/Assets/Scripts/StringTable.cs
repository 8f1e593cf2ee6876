/// <summary>
/// Pairs an int key with one text string; it has no behavior.
/// </summary>
public class StringTable
{
    public int iID = 0;

    public string szName_Kr = null;

}
