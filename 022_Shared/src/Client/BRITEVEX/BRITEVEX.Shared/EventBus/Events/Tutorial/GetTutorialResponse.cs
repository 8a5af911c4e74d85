/*
 * Immutable reply pairing a tutorial type string with a ControllerBase; both are stored as given,
 * so a null controller passes through.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared.EventBus.Events.Tutorial
{
	public class GetTutorialResponse
	{
		readonly string _tutorialType;
		readonly ControllerBase _tutorialController;

		public string TutorialType
		{
			get { return _tutorialType; }
		}

		public ControllerBase TutorialController
		{
			get { return _tutorialController; }
		}

		public GetTutorialResponse( string tutorialType, ControllerBase tutorialController )
		{
			_tutorialType = tutorialType;
			_tutorialController = tutorialController;
		}
	}
}
