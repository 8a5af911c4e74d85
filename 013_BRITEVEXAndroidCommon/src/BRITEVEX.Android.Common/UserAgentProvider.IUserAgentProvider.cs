using SYDENOR.Common.Env;

namespace BRITEVEX.Android.Common
{
	public partial class UserAgentProvider : IUserAgentProvider
	{
	}
}
