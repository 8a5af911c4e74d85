/*
 * Adapts a V3 popup to the older MegaWinPopupBase type: it sits on an empty SceneObject of the
 * popup's game, builds no components and forwards SetWinAmount to the wrapped popup.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
	public sealed class MegaWinPopupHost : BRITEVEX.Machines.UI.Popups.MegaWin.MegaWinPopupBase
	{
		public MegaWinPopupHost(MegaWinPopupBase popup) : base(new SceneObject(popup.Game))
		{
			Popup = popup;
		}

		public MegaWinPopupBase Popup { get; private set; }

		protected override void InitializeComponents()
		{
		}

		public override void SetWinAmount(double value)
		{
			Popup.SetWinAmount(value);
		}
	}
}
