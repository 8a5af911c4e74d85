using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
	/// <summary>
	/// A V3 mega-win popup where the older IMegaWinPopupFactory's type (the scene-object MegaWinPopupBase) is asked
	/// for: an empty scene standing for it, which MegaWinController never shows; it shows the V3 Popup instead.
	/// </summary>
	public sealed class MegaWinPopupHost : BRITEVEX.Machines.UI.Popups.MegaWin.MegaWinPopupBase
	{
		public MegaWinPopupHost(MegaWinPopupBase popup) : base(new SceneObject(popup.Game))
		{
			Popup = popup;
		}

		public MegaWinPopupBase Popup { get; private set; }

		protected override void InitializeComponents()
		{
			// The shell has no content container: the V3 popup holds the popup's nodes.
		}

		public override void SetWinAmount(double value)
		{
			Popup.SetWinAmount(value);
		}
	}
}
