namespace GooglePlayGames {
	/// <summary>
	/// These are const, so callers compile the values in and must be rebuilt when they change.
	/// </summary>
	public class PluginVersion {
		/**
		 * The current library version. This is the primary number used for the analytics engine.
		 * It might not match number used for marketing and documentation purposes.
		 */
		public const int VersionInt = 2306;

		/**
		 * The current library version as a human-readable string.
		 */
		public const string VersionString = "0.9.02";

		/**
		 * Extra value that is not really part of the the version number, but is used in analytics
		 * to understand the markets for this library. It does not signify any change in functionality.
		 */
		public const long MinGmsCoreVersionCode = 4452000;
	}
}
