namespace SYDENOR.Common.Env
{
	public enum PlatformType
	{
		IOS,
        Android,
        WP8,

        // the name AboutPopupController gives iOS
        Ios = IOS,

        // the name MobileRegistrationService gives iOS (its registration goes to register/apple)
        Apple = IOS,

        // a desktop build (OpenContactSupportCommand sends its support mail otherwise). value chosen: no file of the sources gives it
        PC = 3,

        // the Windows 10 universal app (OnePlatformUtilities: the One platform Windows10). value chosen: no file of the sources gives it
        W10 = 4,
	}
}
