/// <summary>
/// Data row of five ints and one button name string.
/// </summary>
public class TutorialTable
{
    public int iID = 0;

    public string szButtonName = null;

    public int iQuestStep = 0;

    public int iState = 0;

    public int iBuildingID = 0;

    public int iBuildingType = 0;
}
