/*
 * Enumerates client type codes as fixed integers, grouped into web, native app, progressive web
 * app and regional builds, with a few alias names for existing codes. Several members share one
 * value, so they compare equal, and a stored value cannot show which name was meant.
 */
namespace SYDENOR.Common.Model
{
	public enum ClientType
	{
		FbWeb					= 4,
		StandaloneWebEmail		= 5,
		StandaloneWebFb			= 26,
		StandaloneWebVk			= 413,
		StandaloneWebOneConnect	= 225,
		StandaloneRuWebOneConnect = 312,

		IPhone					= 3,
		IPhoneStandalone		= 29,
		AndroidAmazon			= 6,
		AndroidGoogle			= 7,
		AndroidAmazonStandalone = 35,
		AndroidGoogleStandalone = 36,
		WindowsPhoneStandalone	= 103,
		WindowsPhone			= 104,
		Windows10Standalone		= 146,
		Windows10				= 147,
		Appland					= 152,
		ApplandStandalone		= 153,
		/// <summary>
		/// MacStandalone has the same value as Windows10Standalone (146), and Mac the same as
		/// Windows10 (147), so ToString on either value may return either name.
		/// </summary>
		MacStandalone			= 146,
		Mac						= 147,
		IPhoneOne				= 227,
		AndroidGoogleOne		= 229,
		AndroidAmazonOne		= 228,
		PrasOne					= 233,
		/// <summary>
		/// Windows10One, WindowsOne and MacOne all equal 232, so a switch over this enum can hold
		/// only one case label for that value.
		/// </summary>
		Windows10One			= 232,
		WindowsOne				= 232,
		MacOne					= 232,

		PwaIosFb				= 308,
		PwaIosOneConnect		= 309,

		PwaAndroidFb			= 323,
		PwaAndroidOneConnect	= 324,

		JapaneseIphoneFb			= 340,
		JapaneseIphoneStandalone	= 341,
		JapaneseIphoneOne			= 342,

		JapaneseAndroidGoogleFb			= 346,
		JapaneseAndroidGoogleStandalone	= 347,
		JapaneseAndroidGoogleOne		= 348,

		RussianAndroidGoogleMm			= 355,
		RussianAndroidGoogleOd			= 358,
		RussianAndroidGoogleVk			= 361,
		RussianAndroidGoogleStandalone	= 365,
		RussianAndroidGoogleOne			= 366,

		RussianAppleMm					= 354,
		RussianAppleOd					= 357,
		RussianAppleVk					= 360,
		RussianAppleStandalone			= 363,
		RussianAppleOne					= 364,

		RussianWebMm					= 356,
		RussianWebOd					= 359,
		RussianWebVk					= 362,

		SpilWeb							= 367,
		JapaneseYjWeb					= 368,

		TaiwanAppleOc					= 397,
		TaiwanAppleFb					= 401,
		TaiwanAppleSa					= 405,

		TaiwanAndroidGoogleOc			= 399,
		TaiwanAndroidGoogleFb			= 403,
		TaiwanAndroidGoogleSa			= 407,

		TaiwanAndroidPrasOc				= 398,
		TaiwanAndroidPrasFb				= 402,
		TaiwanAndroidPrasSa				= 406,

		TaiwanWebOc						= 300,
		TaiwanWebFb						= 304,

		SmAppleSignIn					= 319,
		RussianAppleSignIn				= 420,
		TaiwanAppleSignIn				= 421,
		JapaneseAppleSignIn				= 422,
		/// <summary>
		/// WebPC and PWAIos are aliases that take the values of FbWeb (4) and PwaIosFb (308).
		/// </summary>
		WebPC							= FbWeb,
		PWAIos							= PwaIosFb
	}
}
