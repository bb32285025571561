/*
 * Declares the callback shape for a received multiplayer invitation with an auto-accept flag.
 */
namespace GooglePlayGames.BasicApi {
	public delegate void InvitationReceivedDelegate (Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
