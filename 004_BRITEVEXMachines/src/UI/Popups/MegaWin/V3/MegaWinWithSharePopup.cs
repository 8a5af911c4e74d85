/*
 * Mega-win popup with an optional share button that closes it with CloseAndShare instead of Close.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
	[SceneResource(SceneFolder.Popups + "MegaWin/sceneMegaWinWithSharePopup@.object", ScreenConstructor.Hardware, SceneVersion.Max)]
	public class MegaWinWithSharePopup : MegaWinPopupBase
	{
		private readonly ButtonNode _shareBtn;

		public MegaWinWithSharePopup(ContainerNode rootSceneObject, Navigator navigator, IHierarchicContentManager contentManager)
			: base(rootSceneObject, navigator, contentManager)
		{
			_shareBtn = _sceneObject.BfSearch<ButtonNode>("ShareBtn");
			if (_shareBtn != null)
			{
				// The click goes through ClosePopup, so it is ignored once any close has begun,
				// and the hide animation still runs first.
				_shareBtn.Clicked += () => ClosePopup(MegaWinResult.CloseAndShare);
			}
		}

		protected override RectangularTouchFilter CreateTouchFilter()
		{
			// Without a share button the popup keeps the base filter.
			if (_shareBtn == null)
			{
				return base.CreateTouchFilter();
			}

			// With a share button, the filter is built in TouchArea mode around that button under
			// the MegaWin key, in place of the base filter's empty rectangle list.
			return new RectangularTouchFilter(RectangularTouchFilter.Mode.TouchArea, "MegaWin",
				ExclusivityState.NormalDependence, _shareBtn);
		}
	}
}
