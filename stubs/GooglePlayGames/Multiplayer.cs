// Stand-in for the Google Play Games plugin (GooglePlayGames.BasicApi.Multiplayer): only the
// Invitation and TurnBasedMatch types that the game's delegate declarations name.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
