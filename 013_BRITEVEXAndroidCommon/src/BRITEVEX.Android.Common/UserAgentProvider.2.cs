using SYDENOR.Common.Env;

namespace BRITEVEX.Android.Common
{
	// The device's user agent (the web view's) as the web loaders take it: GetUserAgent is IUserAgentProvider's one member.
	public partial class UserAgentProvider : IUserAgentProvider
	{
	}
}
