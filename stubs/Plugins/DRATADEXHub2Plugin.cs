// Stands in for DRATADEXHub2Plugin.DRATADEXHub, the second build's name of the hub sign-in plug-in.
// A plain stand-in written for this project from the game's calls: the game reads only its test-server
// switch (BindHub2Packet, CheckBindHub2Packet), which is off.
namespace DRATADEXHub2Plugin
{
    public class DRATADEXHub
    {
        public static bool USE_TEST_SERVER = false;
    }
}
