/*
 * Win popup for the progressive promotion. The constructor binds the total-win text and makes the
 * back-to-game button close the popup with no result; WithValue writes the amount.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
	[MachinesSceneResource]
	class ProgressivePromotionPopup : PopupV3<Unit>
	{
		private readonly BitmapTextNode _winText;

        public ProgressivePromotionPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
		{
			_winText = rootSceneObject.FindById<BitmapTextNode>("txt_totalWin");
			rootSceneObject.FindById<ButtonNode>("btn_backToGame").Clicked += () => DoClose(Unit.Nothing);
		}

		/// <summary>
		/// Returns the same popup so the amount can be set in one chain after the factory creates
		/// it; the amount keeps its fractional part.
		/// </summary>
		public ProgressivePromotionPopup WithValue(double value)
		{
            _winText.TextLineRenderer.Text = value.ToCommaSeparatedStringWithFractional();
			return this;
		}
	}
}
