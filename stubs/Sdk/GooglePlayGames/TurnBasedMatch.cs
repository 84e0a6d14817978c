// Stand-in for Google Play Games (multiplayer): TurnBasedMatch, named by MatchDelegate; nothing in the game reads one.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}
}
