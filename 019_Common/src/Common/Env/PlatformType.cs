namespace SYDENOR.Common.Env
{
	public enum PlatformType
	{
		IOS,
        Android,
        WP8,
	}
}
