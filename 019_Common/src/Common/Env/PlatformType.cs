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

        // a desktop build (OpenContactSupportCommand sends its support mail otherwise). value chosen: no file of the first commit gives it
        PC = 3,
	}
}
