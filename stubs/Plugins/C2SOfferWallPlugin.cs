// Stands in for C2SOfferWallPlugin, the offer-wall plug-in (free gems for offers) behind ModuleManager's
// CallC2SOfferWallInit. A plain stand-in written for this project from the game's calls: there is no
// offer wall here, so setting it up for a user does nothing.
public class C2SOfferWallPlugin
{
    public void init(string userId) { }
}
