/*
 * Lists social error kinds: Cancelled is 0 and the rest count up in order, so LoginFail is 5.
 */
namespace SYDENOR.Common.SocialNetwork
{
	public enum SocialErrorType
	{
		Cancelled = 0,
		NoPermission,
		NoAuth,
		UserChanged,
		Unknown,
		LoginFail,
	}
}
