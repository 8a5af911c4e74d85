namespace SYDENOR.Common.Env
{
	public enum PlatformType
	{
		IOS,
        Android,
        WP8,

        // the name AboutPopupController gives iOS
        Ios = IOS,
	}
}
