/*
 * Holds platform name strings as constants whose casing varies, as in "PRAS" and "macOS", so an
 * ordinal comparison must match that exact case.
 */
namespace SYDENOR.Common.Model
{
	public static class UserServicePlatformType
	{
		public const string WWW			= "www";
		public const string HTML5		= "html5";
		public const string Windows8	= "windows-8";
		public const string Windows10	= "windows-10";
		public const string PRAS		= "PRAS";
		public const string Android		= "android";
		public const string IOS			= "ios";
		public const string Windows10UWP= "windows-10-uwp";
        public const string MacOS		= "macOS";
	}
}
