/*
 * Supplies IComparer implementations for sorting game lists, with one public instance of each held
 * on a lazily created singleton. Each Compare call reads other singletons. SettingManager's
 * m_ItemCutNumber splits item ids into drop items, at or above it and looked up in ItemManager's
 * drop cache, and use items, below it and nonzero and looked up in TableManager. UserManager
 * supplies the user level and TableManager the unit tables, so these must be loaded before any
 * sort runs. Comparers chain keys: the first key that differs decides and later keys only break
 * ties. A negative result places x before y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SortingManager : MonoBehaviour {

	#region Sorting Compare
	/// <summary>
	/// The comparers hold no fields, so one shared instance of each serves every sort.
	/// </summary>
	public ItemDtoCompare ItemSort = new ItemDtoCompare();
	public CashDtoCompare CashSort = new CashDtoCompare();
	public BuildDtoCompare BuildSort = new BuildDtoCompare();
	public BuildEventDtoCompate BuildEventSort = new BuildEventDtoCompate();
	public TrophyDtoCompate TrophyItemSort = new TrophyDtoCompate();
	public RankerCompate RankerSort = new RankerCompate();
	public HeroDtoCompare HeroSort = new HeroDtoCompare();
	public FriendDtoCompare FriendSort = new FriendDtoCompare();
	public AdventurerFriendDtoCompare AdvenFriendSort = new AdventurerFriendDtoCompare();
	public UC_HeroDtoCompare UC_HeroSort = new UC_HeroDtoCompare();
	public UC_ItemDtoCompare UC_ItemSort = new UC_ItemDtoCompare();
	public EvolveCompare EvolveSort = new EvolveCompare();
	#endregion

	#region Singleton
	private static SortingManager s_Instance	= null;
	
	public static SortingManager instance
	{
		get {

			// The first access searches the scene, and if nothing is found it creates a GameObject
			// carrying the component. Later accesses return the cached reference.
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(SortingManager)) as SortingManager;
				
				if (s_Instance == null) {
					GameObject singleton = new GameObject ("SortingManager");
					s_Instance = singleton.AddComponent (typeof(SortingManager)) as SortingManager;
				}
			}
			
			return s_Instance;
		}
	}

	#region Function
	void OnApplicationQuit ()
	{
		s_Instance = null;
	}
	#endregion

	#endregion

	//진화 리스트 정렬
	public class EvolveCompare : IComparer<UnitUpgradeManager.EvolveList>{
		public int Compare(UnitUpgradeManager.EvolveList x, UnitUpgradeManager.EvolveList y){

			return 1;
		}
		
	}

	#region Item Compare

	// 유닛강화 인벤토리 용 정렬
	public class UC_ItemDtoCompare : IComparer<ItemManager.ItemDto>{
		
		/// <summary>
		/// Orders the unit-upgrade inventory. Between two drop items, the one with the higher
		/// iItemExp comes first. Between two use items, the one with the higher iItemRank comes
		/// first. Equal keys return 1, so no pair is reported equal.
		/// </summary>
		public int Compare(ItemManager.ItemDto x, ItemManager.ItemDto y){
			
			// 드랍아이템 일경우
			if( x.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			   	y.iStaticItemId >= SettingManager.instance.m_ItemCutNumber){

				ItemManager.DropItemTable table_x = ItemManager.instance.FindDropItemCacheInfo(x.iStaticItemId);
				ItemManager.DropItemTable table_y = ItemManager.instance.FindDropItemCacheInfo(y.iStaticItemId);
				
				// 경험치 비교
				if(table_x.iItemExp > table_y.iItemExp){
					return -1;
				}
				else{

					return 1;
				}
			}
			// 사용아이템 일경우
			else if( x.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			        y.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			        x.iStaticItemId != 0 &&
			        y.iStaticItemId != 0){
				
				UseItemTable table_x = TableManager.instance.GetUseItemTableOnStaticId(x.iStaticItemId);
				UseItemTable table_y = TableManager.instance.GetUseItemTableOnStaticId(y.iStaticItemId);
				
				// 레어도 비교
				if( table_x.iItemRank >  table_y.iItemRank){
					return -1;
				}
				else{
					return 1;
				}
			}
				// 사용아이템이 앞으로
			else if( x.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			        y.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			        x.iStaticItemId != 0  &&
			        y.iStaticItemId != 0){
				
				// A use item x against a drop item y returns 1, which places drop items before use
				// items. The next branch is the mirror case.
				return 1;
			}
				// 드랍아이템이 뒤로
			else if( y.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			        x.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			        x.iStaticItemId != 0  &&
			        y.iStaticItemId != 0){
				
				return -1;
			}
	
			// Reached when a static id is 0, given a positive cutoff; x is then placed first.
			return -1;
		}
	}

	public class ItemDtoCompare : IComparer<ItemManager.ItemDto>{
		
		/// <summary>
		/// Sorts inventory items. Within drop items and within use items, the keys run rarity
		/// descending, then item level ascending, then table iID ascending. Drop items add a final
		/// key of iItemId ascending.
		/// </summary>
		public int Compare(ItemManager.ItemDto x, ItemManager.ItemDto y){
			
			// 드랍아이템 일경우
			if( x.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			    y.iStaticItemId >= SettingManager.instance.m_ItemCutNumber){
				
				ItemManager.DropItemTable table_x = ItemManager.instance.FindDropItemCacheInfo(x.iStaticItemId);
				ItemManager.DropItemTable table_y = ItemManager.instance.FindDropItemCacheInfo(y.iStaticItemId);
				
				// 레어도 비교
				if(table_x.iItemRank < table_y.iItemRank){
					return 1;
				} 
				
				if(table_x.iItemRank > table_y.iItemRank){
					return -1;
				}
				
				// 레벨 비교
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel < UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					// The user level cancels out, so this is a plain level comparison. With user
					// level 30, x at level 25 (gap 5) and y at level 10 (gap 20), 5 < 20 returns
					// 1, and the level 10 item comes first.
					return 1;
				}
				
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel > UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return -1;
				}
				
				// 테이블 ID 비교
				if(table_x.iID < table_y.iID){
					return -1;
				}
				
				if(table_x.iID > table_y.iID){
					return 1;
				}
				
				// DtoID 비교
				if(x.iItemId < y.iItemId ){
					return -1;
				}
				else {
					// Equal row ids also return 1, so no two drop items compare as equal.
					return 1;
				}
			}
			// 사용아이템 일경우
			else if( x.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         y.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId != 0 &&
			         y.iStaticItemId != 0 ){
				
				UseItemTable table_x = TableManager.instance.GetUseItemTableOnStaticId(x.iStaticItemId);
				UseItemTable table_y = TableManager.instance.GetUseItemTableOnStaticId(y.iStaticItemId);
				
				// 레어도 비교
				if(table_x.iItemRank < table_y.iItemRank){
					return 1;
				} 
				
				if(table_x.iItemRank > table_y.iItemRank){
					return -1;
				}
				
				// 레벨 비교
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel < UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return 1;
				}
				
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel > UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return -1;
				}
				
				// 테이블 ID 비교
				if(table_x.iID < table_y.iID){
					return -1;
				}
				else {
					return 1;
				}
			}
			// 사용아이템이 앞으로
			else if( x.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         y.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId != 0  &&
			         y.iStaticItemId != 0){
				
				// A use item x against a drop item y returns 1, so drop items sort before use
				// items; the next branch mirrors it.
				return 1;
			}
			// 드랍아이템이 뒤로
			else if( y.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId != 0  &&
			         y.iStaticItemId != 0){
				
				return -1;
			}
			
			// Reached when a static id is 0, given a positive cutoff; the result places x first.
			return -1;
		}
	}
	#endregion

	#region Cash Compare
	public class CashDtoCompare : IComparer<CashManager.CashProductDto>{
		/// <summary>
		/// Orders shop products by iGoodsTap ascending, then iEventType descending, then
		/// iStaticCashProductId ascending. Example: in the same tab, with event types 2 and 1, the
		/// product with 2 comes first.
		/// </summary>
		public int Compare(CashManager.CashProductDto x, CashManager.CashProductDto y){

			if(x.iGoodsTap > y.iGoodsTap){
				
				return 1;
			}
			
			if(x.iGoodsTap < y.iGoodsTap){
				
				return -1;
			}

			// 신청중 이전에 구매요청 보낸 상품
			if( x.iEventType < y.iEventType ){
				return 1;
			}

			if( x.iEventType > y.iEventType ){
				return -1;
			}

			if( x.iStaticCashProductId < y.iStaticCashProductId ){
				return -1;
			}
			else {
				return 1;
			}
		}
		
	}
	#endregion

	#region Build Compare
	public class BuildDtoCompare : IComparer<BuildTable>{
		
		/// <summary>
		/// Puts buildings reachable at the user's level (iBuildLevel at or below it) before the
		/// rest, ordering each group by table iID ascending. With user level 10, x at level 5 and y
		/// at level 12 gives -1 whatever their ids.
		/// </summary>
		public int Compare(BuildTable x, BuildTable y){

			// 현재 유저 레벨을 기준으로
			int userLevel = UserManager.instance.UserInfoValue.iUserLevel;
			
			// x 레벨이 낮으면
			if(x.iBuildLevel <= userLevel){
				
				// y도 레벨이 낮으면
				if(y.iBuildLevel <= userLevel){

					// table ID로 정렬(해금순)
					if(x.iID < y.iID){
						return -1;
					}
					else{
						return 1;
					}
				}
					// y는 레벨이 높으면
				else{
					return -1;
				}
			}
				// x 레벨이 높으면
			else{
				// y도 레벨이 높으면
				if(y.iBuildLevel > userLevel){
					
					// table ID로 정렬(해금순)
					if(x.iID < y.iID){
						return -1;
					}
					else{
						return 1;
					}
				}
					// y는 레벨이 낮으면
				else{
					return 1;
				}
			}
		}
		
	}

	public class BuildEventDtoCompate : IComparer<BuildTable>{
		/// <summary>
		/// Orders build tables by iEvent ascending. Equal values return 1, so their relative order
		/// depends on the sort algorithm.
		/// </summary>
		public int Compare(BuildTable x, BuildTable y){
			
			if(x.iEvent < y.iEvent ){
				return -1;
			}
			else {
				return 1;
			}
		}
		
	}
	#endregion

	#region TrophyShop Compare
	public class TrophyDtoCompate : IComparer<CashManager.TrophyProductDto>{
		/// <summary>
		/// Applies the ItemDtoCompare keys to trophy products (rarity descending, level ascending,
		/// table iID ascending) without the row id tie-break. Pairs involving a zero id fall
		/// through to -1.
		/// </summary>
		public int Compare(CashManager.TrophyProductDto x, CashManager.TrophyProductDto y){

			// 드랍아이템 일경우
			if( x.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			    y.iStaticItemId >= SettingManager.instance.m_ItemCutNumber){
				
				ItemManager.DropItemTable table_x = ItemManager.instance.FindDropItemCacheInfo(x.iStaticItemId);
				ItemManager.DropItemTable table_y = ItemManager.instance.FindDropItemCacheInfo(y.iStaticItemId);
				
				// 레어도 비교
				if(table_x.iItemRank < table_y.iItemRank){
					return 1;
				} 
				
				if(table_x.iItemRank > table_y.iItemRank){
					return -1;
				}
				
				// 레벨 비교
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel < UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return 1;
				}
				
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel > UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return -1;
				}
				
				// 테이블 ID 비교
				if(table_x.iID < table_y.iID){
					return -1;
				}
				else {
					return 1;
				}
			}
			// 사용아이템 일경우
			else if( x.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         y.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId != 0 &&
			         y.iStaticItemId != 0 ){
				
				UseItemTable table_x = TableManager.instance.GetUseItemTableOnStaticId(x.iStaticItemId);
				UseItemTable table_y = TableManager.instance.GetUseItemTableOnStaticId(y.iStaticItemId);
				
				// 레어도 비교
				if(table_x.iItemRank < table_y.iItemRank){
					return 1;
				} 
				
				if(table_x.iItemRank > table_y.iItemRank){
					return -1;
				}
				
				// 레벨 비교
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel < UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return 1;
				}
				
				if(UserManager.instance.UserInfoValue.iUserLevel - table_x.iLevel > UserManager.instance.UserInfoValue.iUserLevel - table_y.iLevel){
					return -1;
				}
				
				// 테이블 ID 비교
				if(table_x.iID < table_y.iID){
					return -1;
				}
				else {
					return 1;
				}
			}
			// 사용아이템이 앞으로
			else if( x.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         y.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId != 0  &&
			         y.iStaticItemId != 0){
				
				// As in the item comparers, a use item x against a drop item y returns 1, so drop
				// items lead.
				return 1;
			}
			// 드랍아이템이 뒤로
			else if( y.iStaticItemId < SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId >= SettingManager.instance.m_ItemCutNumber &&
			         x.iStaticItemId != 0  &&
			         y.iStaticItemId != 0){
				
				return -1;
			}
			
			return -1;
		}
	}
	#endregion

	#region RankList Compare
	public class RankerCompate : IComparer<RankingManager.Ranker>{
		/// <summary>
		/// Orders rankers by iRank ascending. This is the only comparer here that returns 0 for
		/// equal keys.
		/// </summary>
		public int Compare(RankingManager.Ranker x, RankingManager.Ranker y){
			if(x.iRank < y.iRank){
				return -1;
			}
			else if(x.iRank > y.iRank){
				return 1;
			}
			else return 0;
		}
	}
	#endregion

	#region Friend Compare

	public class HeroDtoCompare : IComparer<ArmyManager.UnitDto>{
		
		/// <summary>
		/// Orders heroes by iHeroGradeMax descending, iHeroGrade descending, iUnitMastery
		/// descending, iSpeciesType ascending, then iStaticUnitId ascending. The grades and species
		/// come from the unit table; the mastery comes from the unit itself. Example: with equal
		/// grades and masteries of 3 and 1, the mastery 3 unit comes first.
		/// </summary>
		public int Compare(ArmyManager.UnitDto x, ArmyManager.UnitDto y){
			
			UnitTable table_x = TableManager.instance.GetUnitTableOnStaticId(x.iStaticUnitId);
			UnitTable table_y = TableManager.instance.GetUnitTableOnStaticId(y.iStaticUnitId);
			
			// The maximum grade decides first: a unit with max grade 5 precedes one with 4
			// whatever their current grades.
			if(table_x.iHeroGradeMax < table_y.iHeroGradeMax){
				return 1;
			}
			
			if(table_x.iHeroGradeMax > table_y.iHeroGradeMax){
				return -1;
			}
			
			if(table_x.iHeroGrade > table_y.iHeroGrade){
				return -1;
			}
			
			if(table_x.iHeroGrade < table_y.iHeroGrade){
				return 1;
			}
			
			if(x.iUnitMastery > y.iUnitMastery){
				return -1;
			}
			
			if(x.iUnitMastery < y.iUnitMastery){
				return 1;
			}
			
			if(table_x.iSpeciesType < table_y.iSpeciesType){
				return -1;
			}
			
			if(table_x.iSpeciesType > table_y.iSpeciesType){
				return 1;
			}
			
			// 테이블 ID 비교
			if(x.iStaticUnitId < y.iStaticUnitId){
				return -1;
			}else {
				// Equal static ids also return 1.
				return 1;
			}
		}

	}

	public class UC_HeroDtoCompare : IComparer<ArmyManager.UnitDto>{
		
		/// <summary>
		/// Shorter key set for the upgrade screen: iHeroGradeMax descending, then the table's iID
		/// ascending rather than the unit's static id.
		/// </summary>
		public int Compare(ArmyManager.UnitDto x, ArmyManager.UnitDto y){
			
			UnitTable table_x = TableManager.instance.GetUnitTableOnStaticId(x.iStaticUnitId);
			UnitTable table_y = TableManager.instance.GetUnitTableOnStaticId(y.iStaticUnitId);
			
			if(table_x.iHeroGradeMax < table_y.iHeroGradeMax){
				return 1;
			}
			
			if(table_x.iHeroGradeMax > table_y.iHeroGradeMax){
				return -1;
			}
			
			// 테이블 ID 비교
			if(table_x.iID < table_y.iID){
				return -1;
			}else {
				return 1;
			}
		}
		
	}

	public class FriendDtoCompare : IComparer<FriendManager.FriendDto>{
		
		/// <summary>
		/// Applies the HeroDtoCompare keys to each friend's unit field.
		/// </summary>
		public int Compare(FriendManager.FriendDto x, FriendManager.FriendDto y){
			
			UnitTable table_x = TableManager.instance.GetUnitTableOnStaticId(x.unit.iStaticUnitId);
			UnitTable table_y = TableManager.instance.GetUnitTableOnStaticId(y.unit.iStaticUnitId);
			
			if(table_x.iHeroGradeMax < table_y.iHeroGradeMax){
				return 1;
			}
			
			if(table_x.iHeroGradeMax > table_y.iHeroGradeMax){
				return -1;
			}
			
			if(table_x.iHeroGrade > table_y.iHeroGrade){
				return -1;
			}
			
			if(table_x.iHeroGrade < table_y.iHeroGrade){
				return 1;
			}
			
			if(x.unit.iUnitMastery > y.unit.iUnitMastery){
				return -1;
			}
			
			if(x.unit.iUnitMastery < y.unit.iUnitMastery){
				return 1;
			}
			
			if(table_x.iSpeciesType < table_y.iSpeciesType){
				return -1;
			}
			
			if(table_x.iSpeciesType > table_y.iSpeciesType){
				return 1;
			}
			
			// 테이블 ID 비교
			if(x.unit.iStaticUnitId < y.unit.iStaticUnitId){
				return -1;
			}else {
				return 1;
			}
		}
		
	}

	public class AdventurerFriendDtoCompare : IComparer<ArmyManager.AdventurerDto>{
		
		/// <summary>
		/// Applies the HeroDtoCompare keys to each adventurer's unit field.
		/// </summary>
		public int Compare(ArmyManager.AdventurerDto x, ArmyManager.AdventurerDto y){
			
			UnitTable table_x = TableManager.instance.GetUnitTableOnStaticId(x.unit.iStaticUnitId);
			UnitTable table_y = TableManager.instance.GetUnitTableOnStaticId(y.unit.iStaticUnitId);
			
			if(table_x.iHeroGradeMax < table_y.iHeroGradeMax){
				return 1;
			}
			
			if(table_x.iHeroGradeMax > table_y.iHeroGradeMax){
				return -1;
			}
			
			if(table_x.iHeroGrade > table_y.iHeroGrade){
				return -1;
			}
			
			if(table_x.iHeroGrade < table_y.iHeroGrade){
				return 1;
			}
			
			if(x.unit.iUnitMastery > y.unit.iUnitMastery){
				return -1;
			}
			
			if(x.unit.iUnitMastery < y.unit.iUnitMastery){
				return 1;
			}
			
			if(table_x.iSpeciesType < table_y.iSpeciesType){
				return -1;
			}
			
			if(table_x.iSpeciesType > table_y.iSpeciesType){
				return 1;
			}
			
			// 테이블 ID 비교
			if(x.unit.iStaticUnitId < y.unit.iStaticUnitId){
				return -1;
			}else {
				return 1;
			}
		}
		
	}
	#endregion

}
