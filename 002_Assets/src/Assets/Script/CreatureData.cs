// tb_unit_csv 의 종족(iSpeciesType), 전투 타입(iBattleType) 값
public static class CreatureData
{
	public enum CreatureSpecies
	{
		Intelligence = 1,	// icon_attribute0
		Machine,			// icon_attribute1
		Animal,				// icon_attribute2
		Plant,				// icon_attribute3
		Emptiness,			// icon_attribute4
	}

	public enum BattleType
	{
		LongRange = 1,		// Type1
		ShortRange,
		Assist,
		Fierce,
		Defend,
		Special,
		Flying,
		Diving,
		Generic,			// Type9
	}
}
