/// <summary>
/// Item row of public fields with zero or null defaults. iType and szParam are stored separately,
/// and nothing here checks that a param fits its type. bSellable is an int flag, and szCashID and
/// szContent are plain strings.
/// </summary>
public class UseItemTable
{
    public int iID = 0;

    public string szName = null;
    
    public int iItemRank = 0;
    
    public int iLevel = 0;
    
    public int iEventLevel = 0;
    
    public int iCategory = 0;
    
    public string szType = null;

	public int iType = 0; // 아이템 사용시 행위

	public string szParam = null;// 아이템마다 파람 형태가 다름

	public int iStack = 0;
	
	public int bSellable = 0;
	
	public int iSellCoin = 0;

	public string szItemIcon = null;

	public int iRelease = 0;

	public string szCashID = null; //현금

	public string szContent = null; //설명

}
