/*
 * Lists social network kinds with the fixed codes 0, 2 and 5.
 */
namespace SYDENOR.Common.Model
{
	public enum SocialNetworkType
	{
		Simulate		= 0,
		Facebook		= 2,
		StandAlone		= 5,
	}
}
