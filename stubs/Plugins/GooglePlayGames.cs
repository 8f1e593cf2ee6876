// Stands in for the Google Play Games plug-in types that the game's PlayGamesClientFactory names
// (it returns `new DummyClient()` as an IPlayGamesClient and imports GooglePlayGames.Android.Types and
// GooglePlayGames.OurUtils). A plain stand-in written for this project from those calls: the types
// exist, with no members, since nothing calls any.
namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient { }
    public class DummyClient : IPlayGamesClient { }
}

namespace GooglePlayGames.Android
{
    public static class Types { }
}

namespace GooglePlayGames.OurUtils
{
    // Only so that the namespace the factory imports exists.
    public static class Placeholder { }
}
