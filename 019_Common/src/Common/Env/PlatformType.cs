/*
 * Identifies the platform the app runs on; Ios and Apple are aliases of IOS, and PC and W10 follow
 * WP8 as 3 and 4.
 */
namespace SYDENOR.Common.Env
{
	public enum PlatformType
	{
		IOS,
        Android,
        WP8,

        Ios = IOS,
        Apple = IOS,

        // value chosen
        PC = 3,

        // value chosen
        W10 = 4,
	}
}
