/*
 * Immutable pair of a tutorial type string and an availability flag, set once in the constructor.
 */
namespace BRITEVEX.Shared.EventBus.Events.Tutorial
{
	public class TutorialAvailabilityResponse
	{
		public readonly string TutorialType;
		public readonly bool IsAvailable;
	
		public TutorialAvailabilityResponse( string tutorialType, bool isAvailable )
		{
			TutorialType = tutorialType;
			IsAvailable = isAvailable;
		}
	}
}
