using UnityEngine;

namespace NativeDialogModes
{
	/// <summary>
	/// Defines the possible dialog launces modes
	/// </summary>
	public enum eModes
	{
	/// <summary>
	/// Launches the share and invite dialogs in a modal in-game WebView.
	/// This result in a more seamless experience
	/// but requires a Facebook framework developed with 3.0+ and APIs capable of supporting this mode
	/// </summary>
	WEBVIEW_DIALOG_MODE,
	/// <summary>
	/// Launched the share and invite dialogs in seperate apps through
	/// a "app switch"
	/// </summary>
	FAST_APP_SWITCH_SHARE_DIALOG}
}
