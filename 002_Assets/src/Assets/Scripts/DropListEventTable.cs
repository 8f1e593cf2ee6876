/// <summary>
/// Data row; iDropID is text despite its prefix, unlike the two int fields.
/// </summary>
public class DropListEventTable
{
	public int iID = 0;
	
    public int iMaxRate = 0;

    public string iDropID = null;
};
