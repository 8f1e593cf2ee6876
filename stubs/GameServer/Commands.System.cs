// Stands in for the game server's system commands: the store review's reward (ReviewPacket). A plain
// stand-in written for this project from the client's packet classes, not from any real server.
namespace GameServer
{
    public partial class Server
    {
        partial void RegisterSystem()
        {
            // ReviewPacket (reply: iErrorCode only): the account has reviewed the game (full_synchronize's bReview)
            m_commands["complete_review"] = (req, acc, r) => acc.State.bReview = true;
        }
    }
}
