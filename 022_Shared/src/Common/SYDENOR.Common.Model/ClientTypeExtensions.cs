/*
 * Maps each supported client type to the server platform it reports as. The Facebook web and PWA
 * clients share one platform, and the email and OneConnect web and PWA clients share another. The
 * VK web client, the Russian OneConnect web client and the Facebook canvas client each get their
 * own platform, and any client type not listed throws.
 */
using System;

namespace SYDENOR.Common.Model
{
	public static class ClientTypeExtensions
	{
		public static ServerPlatformType GetServerPlatform(this ClientType clientType)
		{
			switch (clientType)
			{
				case ClientType.StandaloneWebFb:
				case ClientType.PwaIosFb:
				case ClientType.PwaAndroidFb:
					return ServerPlatformType.StandaloneWebFacebook;
				case ClientType.StandaloneWebVk:
					return ServerPlatformType.StandaloneWebVkontakte;
				case ClientType.StandaloneWebEmail:
				case ClientType.PwaIosOneConnect:
				case ClientType.PwaAndroidOneConnect:
					return ServerPlatformType.StandaloneWebEmail;
				case ClientType.StandaloneRuWebOneConnect:
					return ServerPlatformType.StandaloneRuWebEmail;
				case ClientType.FbWeb:
					return ServerPlatformType.Facebook;
				// This case lands on the same email platform as the three email-group cases above;
				// it is only listed separately.
				case ClientType.StandaloneWebOneConnect:
					return ServerPlatformType.StandaloneWebEmail;
				default:
					throw new Exception($"Client type {clientType} is not supported");
			}
		}
	}
}
