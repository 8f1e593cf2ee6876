/// <summary>
/// Holds one magic row as public fields. The text and int forms of category and type sit side by
/// side, and nothing here derives one from the other or checks that they agree. The stat, summon,
/// research and target fields are all stored as given with zero or null defaults, and bRelease is
/// an int flag.
/// </summary>
public class MagicTable
{
	public int iID = 0;

	public string szFileName = null;

	public string szName = null;
	
	public string szMagicCategory = null;
	
	public int iMagicCategory = 0;

	public string szType = null;

	public int iType = 0;

	public int iTypeParam = 0;

	public int iLevel = 0;

	public int iAffectRange = 0;

	public int iAttackDmg = 0;

	/// <summary>
	/// This is the only float in the row; every other number is an int.
	/// </summary>
	public float fHealPower = 0;

	public string szSummonName = null;

	public int iSummonID = 0;

	public int iSummonNum = 0;

	public string szBuffStyle = null;

	public int iAttr_Attack = 0;

	public int iAttr_FirstStrike = 0;

	public int iAttr_Defense = 0;

	public int iAttr_HP = 0;

	public int iAttr_MagicRes = 0;

	public int iAttr_Avoid = 0;

	public int iAttr_AttackCrit = 0;

	public int iUseCirclePower = 0;

	public int iResearchCoin = 0;

	public int iResearchTime = 0;

	public int iMagicTargetType = 0;
	public int iMagicTrainID = 0;
	public int iMagicEffectID = 0;
	public int iEffectCharID = 0;

    public string szContent = null;

	public string szTooltip = null;

	public int bRelease = 0;
}
