/*
 * Floating popup that also shows an amount. The constructor finds the txt_totalWin node, and
 * WithTotalWin writes the amount there as comma-separated text with its fractional part. It
 * returns the popup so the call can be chained after creation.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	[MachinesSceneResource]
	public class SimpleFloatingWithTextPopup : SimpleFloatingPopup {
		protected AbstractNode _winText;

		public SimpleFloatingWithTextPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) :
			base(rootSceneObject, contentManager) {
			_winText = _sceneObject.BfSearch<AbstractNode>("txt_totalWin");
		}

		public virtual SimpleFloatingWithTextPopup WithTotalWin(double totalWin) {
			_winText.ChangeText(totalWin.ToCommaSeparatedStringWithFractional());
			return this;
		}
	}
}
