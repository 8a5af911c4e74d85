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
	}
}
