/*
 * Static flags read across scenes, plus two dialog mode values, 0 and 1.
 */
using UnityEngine;

public static class Util {
	public static bool MenuMoving = false;
	public static bool Pause = false;
	public static GameObject FacebookFriendsInstance;
}
namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG,
	};
}
