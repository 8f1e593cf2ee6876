/// <summary>
/// Data row; iDropID is text despite its prefix, unlike the three int fields.
/// </summary>
public class DropListGaChaTable
{
    public int iLV = 0;

    public int iGachaType = 0;

    public int iMaxRate = 0;

    public string iDropID = null;
}
