namespace GooglePlayGames.BasicApi.Multiplayer {
	/**
	 * The dlegate used to listen for turn events.
	 */
	public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
