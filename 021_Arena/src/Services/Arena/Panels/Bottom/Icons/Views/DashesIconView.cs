using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	/// <summary>
	/// The dashes' (regular challenges') lobby icon: the daily challenges icon's view (the button, the uncompleted dashes'
	/// count, the timer, the new badge) on the dashes icon's own scene.
	/// </summary>
	[SceneResource("BottomBar/Icons/sceneDashesIcon.object", ScreenConstructor.AllPreviews)]
	public class DashesIconView : DailyChallengesIconView
	{
		public DashesIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
		}
	}
}
