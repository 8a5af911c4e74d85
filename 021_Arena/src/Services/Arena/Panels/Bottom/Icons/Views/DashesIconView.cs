/*
 * Daily challenges icon view that loads the dashes icon scene for all previews and otherwise
 * behaves exactly like its base.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	[SceneResource("BottomBar/Icons/sceneDashesIcon.object", ScreenConstructor.AllPreviews)]
	public class DashesIconView : DailyChallengesIconView
	{
		public DashesIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
		}
	}
}
