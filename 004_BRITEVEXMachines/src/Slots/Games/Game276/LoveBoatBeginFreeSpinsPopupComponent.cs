/*
 * Shows the Love Boat free-spins popup whenever the state machine enters BeginFreeSpins with the
 * current and previous spin responses, then resumes the state machine once the popup task
 * finishes. OnInitialize clears the state's EnterAction, which leaves this component's
 * ParamedEntered handler to drive the transition; the handler is subscribed in OnStart and removed
 * in OnStop. Two builders configure the same popup type and differ only in the spin count and the
 * flag they pass.
 */
using SYDENOR.Common.Events.Types;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Controllers.Popups.BeginBonusPopups;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Events;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	class LoveBoatBeginFreeSpinsPopupComponent : SlotComponentBase
	{
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly MachinesUIFactory _uiFactory;

		public LoveBoatBeginFreeSpinsPopupComponent(
			IOverlayFactory loadingOverlayFactory,
			MachinesUIFactory uiFactory
		)
		{
			_loadingOverlayFactory = loadingOverlayFactory;
			_uiFactory = uiFactory;
		}

		protected override void OnInitialize()
		{
			SetViewContext(GameViewContext);
			StateMachine.BeginFreeSpins.EnterAction = null;
		}

		protected override void OnStart()
		{
			StateMachine.BeginFreeSpins.ParamedEntered += OnBeginFreeSpins;
		}

		protected override void OnStop()
		{
			StateMachine.BeginFreeSpins.ParamedEntered -= OnBeginFreeSpins;
		}

		private async void OnBeginFreeSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			// The win popup is chosen when the response marks free spins as beginning and the
			// total equals the current count; any other entry shows the extra-spins popup.
			var result = await this.CreateAndShowPopup(
				_loadingOverlayFactory,
				current.FreeSpins.IsBegin && current.TotalFreeSpins == current.FreeSpins.Count
					? (System.Func<Popup<Unit>>)(() => CreateWinPopup(current))
					: () => CreateMorePopup(current, previous)
			);

			// Runs only after the awaited popup completes.
			StateMachine.Resume();
		}

		private Popup<Unit> CreateWinPopup(SpinResponseEx current)
		{
			return _uiFactory
				.CreateAndInitialize<LoveBoatFreeSpinsPopup>(ResourceManager)
				.WithMultiplier(current.FreeSpinsMultiplier)
				.WithFreespinCount(current.FreeSpins.Count)
				.WithParams(false);
		}

		private Popup<Unit> CreateMorePopup(SpinResponseEx current, SpinResponseEx previous)
		{
			return _uiFactory
				.CreateAndInitialize<LoveBoatFreeSpinsPopup>(ResourceManager)
				.WithMultiplier(current.FreeSpinsMultiplier)
				.WithFreespinCount(current.FreeSpins.Count - previous.FreeSpins.Count + 1)
				.WithParams(true);
		}
	}
}
