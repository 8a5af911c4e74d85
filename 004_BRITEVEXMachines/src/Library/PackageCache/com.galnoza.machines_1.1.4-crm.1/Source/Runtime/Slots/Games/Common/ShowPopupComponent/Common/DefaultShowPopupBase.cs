/*
 * Declares an abstract popup base with no result value. Each subclass must give a StartAnimation
 * that returns the popup, so calls can be chained.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	public abstract class FloatingPopupBase : PopupV3<Unit> {
		public abstract FloatingPopupBase StartAnimation();

		public FloatingPopupBase(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(
			rootSceneObject, contentManager) {
		}
	}
}
