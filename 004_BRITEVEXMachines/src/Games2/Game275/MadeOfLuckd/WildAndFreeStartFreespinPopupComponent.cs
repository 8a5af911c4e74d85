/*
 * Start-of-free-spins popup step. When spins are added to a running free-spin session, or granted
 * as gift free spins, it shows no popup and just resumes the state machine. Any other start falls
 * back to the base behaviour.
 */
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Common.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.States;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Analytics.GameAnalytics;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Common.Views.Popups;
using BRITEVEX.Shared.Networking;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game275
{
	internal class WildAndFreeStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
	{
		public WildAndFreeStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory)
			: base(loadingOverlayFactory, uiFactory)
		{
		}

		protected override void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
		{
			if (IsAdditionalFreespins(current, previous))
			{
				StateMachine.Resume();
				return;
			}
			base.OnStartFreespins(current, previous);
		}

		protected override bool IsAdditionalFreespins(SpinResponseEx current, SpinResponseEx previous)
		{
			// Example: previous has free spins with total 10 and current total 15, so they count
			// as additional. During gift free spins the result is true whatever previous holds,
			// including null.
			return (previous != null && previous.FreeSpins.Count != 0 && current.TotalFreeSpins != previous.TotalFreeSpins) || GameEnvironment.SlotState.IsGiftFreeSpins;
		}
	}
}
