/*
 * Shows the start-free-spins popup while the free-spin indicator is frozen, so state-machine
 * updates leave the counter alone behind the popup. Afterwards it unfreezes the indicator and
 * sends one OnFreeSpinEvent with the current count.
 */
using System;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Slots;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
	internal class BarBoomStartFreespinPopupComponent : DefaultStartFreespinPopupComponent
	{
		private readonly BarBoomFreeSpinsIndicatorComponent _freeSpinsIndicator;

		public BarBoomStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory,
			BarBoomFreeSpinsIndicatorComponent freeSpinsIndicator) : base(loadingOverlayFactory, uiFactory)
		{
			_freeSpinsIndicator = freeSpinsIndicator;
		}

		/// <summary>
		/// Being async void, the caller does not wait for the popup. The freeze lasts until the
		/// popup task completes.
		/// </summary>
		protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
		{
			if (BeginFreeSpins(current, previous))
			{
				_freeSpinsIndicator.Freeze = true;
				await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup(current, previous));
				_freeSpinsIndicator.Freeze = false;
				// This count is sent directly because updates during the freeze were dropped, not
				// queued. For example, 10 free spins sends 10. It bypasses the base class's
				// free-spins state check.
				DispatchBubblingEvent(new OnFreeSpinEvent(current.FreeSpins.Count));
			}
		}
	}
}
