/*
 * Holds lowercase market identifier strings as const fields. Consts are compiled into each caller,
 * so callers must be rebuilt after a value changes.
 */
namespace SYDENOR.Common.Model
{
	public static class MarketType
	{
		public const string GooglePlay		= "googleplay";
		public const string AppStore		= "appstore";
		public const string Amazon			= "amazon";
		public const string PayPal			= "paypal";

		/// <summary>
		/// The value here is lowercase "pras", unlike the "PRAS" in UserServicePlatformType, so an
		/// ordinal comparison between the two fails.
		/// </summary>
		public const string PRAS			= "pras";
		public const string MicrosoftStore	= "microsoftstore";


		public const string Facebook		= "facebook";
		public const string Samsung			= "samsung";
		public const string SpilGames		= "spilgames";
		public const string Yahoo			= "yahoo";
		public const string Vkontakte		= "vkontakte";
		public const string Odnoklassniki	= "odnoklassniki";
		public const string Mailru  		= "mailru";
	}
}
