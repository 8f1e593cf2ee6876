/// <summary>
/// Data row holding four ints and eight strings. iRelease serves as an int flag, and the link and
/// text fields are stored as given with no format check.
/// </summary>
public class SocialPostTable
{
    public int iID = 0;

    public int iShareType = 0;

    public int iShareStage = 0;

    public string uLinkiOS = null;

    public string uLinkAndroid = null;

    public string uLinkTstore = null;

    public string uLinkOlleh = null;

    public string uLinkUplus = null;

    public string uLinkPicture = null;

    public string szDescription = null;

    public string szCaption = null;

    public int iRelease = 0;

}
