/*
 * Holds this plugin's version number, version string and minimum required core-services version as
 * compile-time constants.
 */
namespace GooglePlayGames
{
    public class PluginVersion
    {
        public const int VersionInt = 2049;
        public const string VersionString = "0.8.01";
        public const long MinGmsCoreVersionCode = 4234030L;
    }
}
