//셋트 옵션 타입
public class SetOptionTable
{
    public int iID = 0;

    public string szSetName = null;

    public int iSetNeedNum = 0;

    public int iSetOption = 0;

    /// <summary>
    /// iSetParam01 and iSetParam02 are plain ints; nothing here ties them to iSetOption.
    /// </summary>
    public int iSetParam01 = 0;

    public int iSetParam02 = 0;
}
