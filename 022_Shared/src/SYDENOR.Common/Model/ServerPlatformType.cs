/*
 * Assigns server platform codes; Facebook and SocialNetwork both equal 0, and Windows10 and Mac
 * both equal 15, so each pair compares equal.
 */
namespace SYDENOR.Common.Model
{
	public enum ServerPlatformType
	{
		Facebook				= 0,
		SocialNetwork			= 0,
		IPhone3					= 1,
		IPhone					= 2,
		StandaloneWebFacebook	= 5,
		AndroidGoogle			= 6,
		AndroidAmazon			= 7,
		StandaloneWebEmail		= 8,
        StandaloneRuWebEmail    = 9,
		StandaloneWebVkontakte	= 11,
		Windows10				= 15,
		Appland					= 16,
		Mac						= 15,
	}
}
