/*
 * Shows this game's gift-spins and free-spins-left popups, both built from one popup type that
 * differs only in the mode call made on it. Once started, the component listens to the state
 * machine's gift-spin entry and its bonus-to-gift transition, taking the spin count from the spin
 * response. OnStop detaches those handlers.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
	internal class BarBoomGiftPopupsComponent : GiftPopupsComponent
	{
		private readonly MachinesUIFactory _uiFactory;
		private readonly IOverlayFactory _loadingOverlayFactory;

		public BarBoomGiftPopupsComponent(
			MachinesUIFactory machinesUiFactory,
			UIFactory uiFactory,
			IOverlayFactory loadingOverlayFactory,
			CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
		{
			// Kept apart from the UIFactory handed to the base; the popups below are created
			// through this machines factory.
			_uiFactory = machinesUiFactory;
			this._loadingOverlayFactory = loadingOverlayFactory;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			SetViewContext(this.GameViewContext);
		}

		protected override void OnStart()
		{
			base.OnStart();

			this.StateMachine.BeginGiftSpins.ParamedEntered -= OnBeginGiftSpins;
			this.StateMachine.BeginGiftSpins.ParamedEntering += OnBeginGiftSpins;

			this.StateMachine.BonusToGiftSpin.Triggered += BonusToGiftSpinOnTriggered;
		}

		private async void BonusToGiftSpinOnTriggered(Evtero.Events.Event @event)
		{
			SpinResponseEx spinResponseEx = this.StateMachine.MakeRequest.CurrentResponse;
			// Shows the popup only when the response both starts free spins and marks them as a
			// gift; in any other case the trigger does nothing.
			if (spinResponseEx.FreeSpins.IsBegin && spinResponseEx.FreeSpins.IsGift)
			{
				await this.ShowGiftSpinsLeftPopup(this.StateMachine.MakeRequest.CurrentResponse.GiftFreeSpins);
			}
		}

		protected override void OnStop()
		{
			base.OnStop();

			this.StateMachine.BeginGiftSpins.ParamedEntering -= OnBeginGiftSpins;
			this.StateMachine.BonusToGiftSpin.Triggered -= BonusToGiftSpinOnTriggered;
		}

		protected override async void OnBeginGiftSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			await this.ShowGiftSpinsLeftPopup(current.GiftFreeSpins);
		}

		protected override async Task ShowFreeSpinsLeftPopup(int count)
		{
			// The end-of-free-spins event is dispatched before the popup is created and awaited.
			this.DispatchBubblingEvent(new EndFreeSpinsEvent());

			// The popup is passed as a delegate, so creating it is left to CreateAndShowPopup,
			// which also receives the loading overlay factory.
			await this.CreateAndShowPopup<Evtero.Unit>(this._loadingOverlayFactory, () => this._uiFactory.CreateAndInitialize<BarBoomFreeSpinsGiftPopup>(this.ResourceManager)
				.WithFreespinsCount(count)
				.WithFreespinsLeft(), null, null);
		}

		protected override async Task ShowGiftSpinsLeftPopup(int count)
		{
			// Same popup as above, switched to gift mode instead of spins-left mode.
			await this.CreateAndShowPopup<Evtero.Unit>(this._loadingOverlayFactory, () => this._uiFactory.CreateAndInitialize<BarBoomFreeSpinsGiftPopup>(this.ResourceManager)
				.WithFreespinsCount(count)
				.WithFreespinsGift(), null, null);
		}
	}
}
