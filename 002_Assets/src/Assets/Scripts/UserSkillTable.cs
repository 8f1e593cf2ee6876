/// <summary>
/// Skill row of public fields. iNamekor is a string despite its prefix, and bRelease is an int
/// flag. The open-condition, cost and add fields are stored as given, with nothing here checking
/// them.
/// </summary>
public class UserSkillTable
{
    public int iID = 0;

    public string szFilename = null;

    public string szEffectname = null;

    public string iNamekor = null;

    public int iUICategory = 0;

    public int iSkillType = 0;

    public int iSkillTypeOptionlist = 0;

    public int iObjectType = 0;

    public int iBaseSpell = 0;

    public int iParam1 = 0;

    public int iTargetType = 0;

    public int iOpenConditionPoint = 0;

    public int iOpenConditionSkillID = 0;

    public int iAddType = 0;

    public int iCostFP = 0;

    public int iCostGem = 0;

    public int iAddIntType = 0;

    public int iAddMax = 0;

    public int bRelease = 0;


}
