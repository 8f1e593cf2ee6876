/// <summary>
/// Four int fields defaulting to 0; iMinRate and iMaxRate are stored as given.
/// </summary>
public class UserSkillAddTable
{
    public int iID = 0;

    public int iMinRate = 0;

    public int iMaxRate = 0;

    public int iResult = 0;
}
