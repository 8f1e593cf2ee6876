//장비 옵션 타입 
public class OptionEffectTable
{
    /// <summary>
    /// iID and iOptionNum are ints; the two middle fields are strings.
    /// </summary>
    public int iID = 0;

    public string szOtionkind = null;

    public string szOptionString = null;

    public int iOptionNum = 0;
}
