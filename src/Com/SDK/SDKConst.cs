/*
 * Holds shared SDK identifiers: integer mode constants that getSdkName maps to short name strings,
 * string function codes, coordinate strings, support flags, numeric platform and channel ids, chat
 * action codes and screenshot file names. Only getSdkName has logic. The static non-const fields
 * can be reassigned at runtime, so their values depend on what has been assigned since startup.
 */
namespace Com.SDK
{
	public class SDKConst
	{
		/// <summary>
		/// Matches the SDK_* mode constants below. Both 0 (SDK_DEVELOP) and 1 (SDK_4399) give
		/// "4399", and any value outside 0–4, such as 7 or -1, falls to the default string.
		/// </summary>
		public static string getSdkName(int mode)
		{
			switch (mode)
			{
			case 0:
				return "4399";
			case 1:
				return "4399";
			case 2:
				return "fn";
			case 3:
				return "ios_cn";
			case 4:
				return "root_cn";
			default:
				return "unknow";
			}
		}

		public const int SDK_DEVELOP = 0;

		public const int SDK_4399 = 1;

		public const int SDK_FN = 2;

		public const int SDK_IOS = 3;

		public const int SDK_IOS_JAILBREAK = 4;

		/// <summary>
		/// Function codes are the digit strings "1" to "9", not ints, so callers compare them as
		/// strings.
		/// </summary>
		public const string FUNC_hideFloatBar = "1";

		public const string FUNC_logout = "2";

		public const string FUNC_showBBS = "3";

		public const string FUNC_showFloatBar = "4";

		public const string FUNC_showGameCenter = "5";

		public const string FUNC_showPlatformExitDialog = "6";

		public const string FUNC_showUserCenter = "7";

		public const string FUNC_switchUser = "8";

		public const string FUNC_showQQServices = "9";

		public const string BJ_LATITUDE = "39.91667";

		public const string BJ_LONGTITUDE = "116.41667";

		/// <summary>
		/// Support flags start true and are static non-const fields, so any code may turn a feature
		/// off at runtime.
		/// </summary>
		public static bool isSurportShowUserCenter = true;

		public static bool isSurportShowGameCenter = true;

		public static bool isSurportShowFloatBar = true;

		public static bool isSurportHideFloatBar = true;

		public static bool isSurportLogout = true;

		public static bool isSurportSwitchUser = true;

		public static bool isSurportPlatformExitDialog = true;

		public static bool isSurportShowBBS = true;

		public static bool isSurportQQServices = true;

		/// <summary>
		/// Platform ids are static rather than const, so callers read them at runtime instead of
		/// having them inlined, and they can be reassigned.
		/// </summary>
		public static int PLATFORM_4399 = 1;

		public static int PLATFORM_4399HEZI = 176;

		public static int PLATFORM_4399JM = 274;

		public static int PLATFORM_UC = 5;

		public static int PLATFORM_91 = 7;

		public static int PLATFORM_DN = 8;

		public static int PLATFORM_LEDOU = 10;

		public static int PLATFORM_XIAOMI = 14;

		public static int PLATFORM_YYB = 154;

		public static int PLATFORM_YYB2 = 166;

		public static int PLATFORM_HUAWEI = 26;

		public static int PLATFORM_MEIZUDJ = 328;

		public static string CHANNEL_HUAWEI = "7682";

		public static string CHANNEL_360 = "7606";

		public static string SDK_CHAT_FOLLOW = "1";

		public static string SDK_CHAT_UNFOLLOW = "2";

		public static string SDK_CHAT_UP = "3";

		public static string SDK_CHAT_UNUP = "4";

		public static string SDK_CHAT_BLACK = "5";

		/// <summary>
		/// Continues the "1"–"5" sequence of the SDK_CHAT_* codes above, despite its PLATFORM_
		/// prefix.
		/// </summary>
		public static string PLATFORM_UNBLACK = "6";

		/// <summary>
		/// Screenshot names are bare file names with no directory.
		/// </summary>
		public static string SCREENSHOT_END = "end_screenshot.png";

		public static string SCREENSHOT_RANK = "rank_screenshot.png";
	}
}
