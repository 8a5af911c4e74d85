/*
 * Turns a server platform into a store name: both iPhone platforms give "Apple", and the Amazon,
 * Google, Windows 10 and Appland platforms each get their own name. Every other platform keeps the
 * initial "Web".
 */
namespace SYDENOR.Common.Model
{
	public static class ServerPlatformTypeExtensions
	{
		public static string ToStorePlatform(this ServerPlatformType serverPlatformType)
		{
			string result = "Web";
			switch (serverPlatformType)
			{
				case ServerPlatformType.IPhone3:
				case ServerPlatformType.IPhone:
					result = "Apple";
					break;
				case ServerPlatformType.AndroidAmazon:
					result = "Amazon";
					break;
				case ServerPlatformType.AndroidGoogle:
					result = "GooglePlay";
					break;
				case ServerPlatformType.Windows10:
					result = "Microsoft";
					break;
				case ServerPlatformType.Appland:
					result = "PRAS";
					break;
			}
			return result;
		}
	}
}
