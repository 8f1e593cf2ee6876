/// <summary>
/// Data row mixing int, float and string fields. The two float parameters and bRelease, which is an
/// int flag, are stored as given and never checked here.
/// </summary>
public class HeroSkillTable
{
    public int iID = 0;

    public string szFileName = null;

    public string szName = null;

    public int iSkillType = 0;

    public float fParamFirst = 0;

    public float fParamSecond = 0;

    public int iTargetType = 0;

    public string szReadyEffect = null;

    public string szOffenseMotion = null;

    public string szDefenseMotion = null;

    public string szDefenseEffect = null;

    public string szTooltip = null;

    public int bRelease = 0;
}
