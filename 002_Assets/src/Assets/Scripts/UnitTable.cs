/// <summary>
/// Unit row of public fields that start at zero or null. fAttHero is the only float, and bHero and
/// bRelease are int flags rather than bools. The stat, cost and skill fields are stored as given,
/// with nothing here deriving or checking them.
/// </summary>
public class UnitTable
{
	public int iID = 0;

	public string szFileName = null;

	public string szName = null;

	public int iLevel = 0;

	public int iMaxLv = 0;

	public int iHeroGrade = 0;
	public int iHeroGradeMax = 0;
	//성장타입
	public int iHeroGrowth = 0;
	//영웅경험치타입
	public int iHeroExpType = 0;
	public int iCategory = 0;

	public int iSpeciesType = 0;

	public string szSpeciesType = null;

	public int iBattleType = 0;

	public float fAttHero = 0;

	public int iAttack = 0;

	public int iSpell = 0;

	public int iDefense = 0;

	public int iFirstStrike = 0;

	public int iMagicRes = 0;

	public int iAttackCrit = 0;

	public int iAccuracy = 0;

	public int iHP = 0;

	public int iAvoid = 0;

	public int iElasticity = 0;

	public int iPower = 0;

	public int iPowerMaxCount = 0;

    public int iProduceCoin = 0;

    public int iProduceTime = 0;

	public int iSellCoin = 0;


	public int iUnitExp = 0;

	/// <summary>
	/// This is an int flag; callers compare it with a number.
	/// </summary>
	public int bHero = 0;

	public int iPercent = 0;

	public int iActiveSkill = 0;

	public int iHeroSkill = 0;

	public int iObjectType = 0;

	public int iHeroSkillParam1 = 0;
	public int iHeroSkillParam2 = 0;
	public int iFrameColor = 0;
    /// <summary>
    /// This is an int despite its sz prefix.
    /// </summary>
    public int szUnitMap = 0;

    public string szTooltip = null;

    public int bRelease = 0;

	
}
