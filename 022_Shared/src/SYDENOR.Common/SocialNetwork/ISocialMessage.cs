/*
 * Exposes read-only title and message text.
 */
namespace SYDENOR.Common.SocialNetwork
{
	public interface ISocialMessage
	{
		string Title { get; }
		string Message { get; }
	}
}
