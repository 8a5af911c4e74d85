/*
 * Immutable request pairing a tutorial type string with a ContainerNode, both stored as given with
 * no null checks.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.EventBus.Events.Tutorial
{
	public class GetTutorialRequest
	{
		readonly string _tutorialType;
		readonly ContainerNode _viewContainer;

		public string TutorialType
		{
			get { return _tutorialType; }
		}

		public ContainerNode ViewContainer
		{
			get { return _viewContainer; }
		}

		public GetTutorialRequest( string tutorialType, ContainerNode viewContainer )
		{
			_tutorialType = tutorialType;
			_viewContainer = viewContainer;
		}
	}
}
