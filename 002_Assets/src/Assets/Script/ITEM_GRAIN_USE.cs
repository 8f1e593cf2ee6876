// 테이블의 iRelease 값
public enum ITEM_GRAIN_USE
{
	RELEASE_USE = 1,
}
