/*
 * Start-of-free-spins popup for game 341. It creates a StartFreeSpinPopupWithBgSound through the
 * UI factory and fills it with the free-spin count computed from the current and previous
 * responses. It also passes whether these spins are additional, then turns on the popup's
 * background sound.
 */
using Evtero;
using BRITEVEX.Machines.Controllers.Common;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Components.Animations.BCAnimation;
using Evtero.SceneV2.Structure;

namespace BRITEVEX.Machines.Slots.Games.Game341 {
	public class AmericanEagleStartFreespinPopupComponent : Components.PopupsComponents.AdditionalStartFreespinPopupComponent
	{
		public AmericanEagleStartFreespinPopupComponent(Shared.Common.Views.Overlays.IOverlayFactory loadingOverlayFactory, UI.MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
		{
		}

		protected override SYDENOR.Common.UI.Popup<Unit> CreatePopup(Networking.Model.SpinResponseEx current, Networking.Model.SpinResponseEx previous)
		{
			// The additional flag comes from the same response pair that gives the spin count, so
			// the two values always describe the same award.
			var isAdditional = IsAdditionalFreespins(current, previous);

			return _uiFactory.CreateAndInitialize<UI.Popups.StartFreeSpinPopupWithBgSound>(ResourceManager)
				.WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
				.WithParams(isAdditional)
				.WithBgSound();
		}
	}
}
