/*
 * Both constants equal 0, matching the zeros that the single-message impression event sends.
 */
namespace BRITEVEX.Shared.Analytics.Events
{
	public class InAppConstants
	{
		public const int UnknownRotation = 0;
		public const int UnknownId = 0;
	}
}
