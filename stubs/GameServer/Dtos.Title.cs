// Stands in for the game server's account data of the title and account commands (bind_hub2,
// bind_facebook): per-account state that full_synchronize does not return. A plain stand-in written for
// this project from the client's calls.
namespace GameServer
{
    public partial class Account
    {
        public bool bHubLoginBonus;     // bind_hub2 gave this account the hub-login gem bonus
        public bool bBindFacebook;      // bind_facebook: the hub account's Facebook link is bound
    }

    // CDNManager.AssetInfoList, CDNManager.AssetInfo: the CDN's list_<version>.txt
    public class AssetInfoListDto
    {
        public string RSversion = "0";
        public System.Collections.Generic.List<AssetInfoDto> assetinfolist = new System.Collections.Generic.List<AssetInfoDto>();
        public bool bClearCaching;
    }

    public class AssetInfoDto
    {
        public string type = string.Empty, name = string.Empty, downstring = string.Empty;
    }
}
