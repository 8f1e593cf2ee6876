// 부대 설정 프레임의 슬롯 수
public static class GameData
{
	public enum eCardFilterCategories
	{
		CATEGORIES_INVEN_ARENA = 4,		// Create_Inven_Unit_Setting_Equip_Frame
		CATEGORIES_INVEN_STORYSTAGE = 5,	// Create_Unit_Setting_Equip_Frame
	}
}
