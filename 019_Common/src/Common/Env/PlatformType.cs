namespace SYDENOR.Common.Env
{
	public enum PlatformType
	{
		IOS,
        Android,
        WP8,
		// AboutPopupController's name for it.
		Ios = IOS,

        // the name AboutPopupController gives iOS
        Ios = IOS,
	}
}
