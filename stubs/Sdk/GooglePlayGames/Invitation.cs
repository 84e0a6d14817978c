// Stand-in for Google Play Games (multiplayer): Invitation, named by InvitationReceivedDelegate; nothing in the game reads one.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
