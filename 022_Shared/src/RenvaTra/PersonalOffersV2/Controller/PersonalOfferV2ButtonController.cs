/*
 * Drives the personal-offer button and the buy popup it opens. On start it fetches the active
 * offer, updates the button's end time, and shows the popup if the offer has not been shown yet.
 * It then listens for offer changes and show requests; stopping removes those listeners and hides
 * the button. Each path ends in ShowOfferInternal, which either refreshes an open popup for the
 * same offer or waits on a one-slot semaphore, so at most one buy popup is open at a time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Common.Controller;
using BRITEVEX.Shared.PersonalOffers.Controller;
using BRITEVEX.Shared.PersonalOffers.View;
using BRITEVEX.Shared.PersonalOffersV2.Service;
using XLog;
using Evtero;
using Evtero.Threading;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.PersonalOffersV2.Model;

namespace BRITEVEX.Shared.PersonalOffersV2.Controller
{
	public class PersonalOfferV2ButtonController : PersonalOfferButtonControllerBase
	{
		static readonly Logger Log = LogManager.Default.GetLogger("PersonalOfferV2ButtonController");

		readonly Game _game;
		readonly IPersonalOfferButton _offerButton;
		readonly GameSession _gameSession;
		readonly IControllerFactory _controllerFactory;
		readonly IOverlayFactory _overlayFactory;
		readonly IPersonalOffersV2Service _poService;
		/// <summary>
		/// Created with a count of one; ShowOfferInternal holds it for the whole life of a popup.
		/// </summary>
		readonly SemaphoreSlim _semaphoreSlim;

		/// <summary>
		/// Controller of the open buy popup, set when the controller is added and cleared when the
		/// popup finishes.
		/// </summary>
		BuyPersonalOfferV2Controller _activeBuyOfferController;


		public PersonalOfferV2ButtonController(
			Game game,
			IPersonalOfferButton personalOfferButton,
			GameSession gameSession,
			IControllerFactory controllerFactory,
			IOverlayFactory overlayFactory,
			IPersonalOffersV2Service personalOffersService,
			IEventBusSubscriber eventBusSubscriber) : base(eventBusSubscriber)
		{
			_game = game;
			_offerButton = personalOfferButton;
			_gameSession = gameSession;
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
			_poService = personalOffersService;
			_semaphoreSlim = new SemaphoreSlim(1);
		}

		protected override void OnInitializeEx()
		{
			_offerButton.BuyPersonalOfferClick += OnBuyPersonalOfferClick;
		}

		protected override async Task OnStartAsync()
		{
			await base.OnStartAsync();

			var personalOffer = await _poService.GetActiveOffer();
			// A missing offer sets the button's end time to DateTime.MinValue.
			_offerButton.UpdatePersonalOfferState(personalOffer?.EndTime ?? DateTime.MinValue);
			_offerButton.LuckySpinOffer = _gameSession.IsFeatureEnabled(API.Model.Lobby.GameFeature.LuckySpinOffer);
			if (personalOffer != null && !personalOffer.Shown)
			{
				await ShowOfferInternal(BuyActionSource.PersonalOffersButton);
			}

			// Listeners are attached only after the first check, so changes raised while it runs
			// are not handled here.
			_poService.ActiveOfferChanged += OnActiveOfferChanged;
			_poService.ShowActiveOfferRequested += OnShowActiveOfferRequested;
		}

		protected override async Task OnStopAsync()
		{
			await base.OnStopAsync();

			_poService.ShowActiveOfferRequested -= OnShowActiveOfferRequested;
			_poService.ActiveOfferChanged -= OnActiveOfferChanged;
			_offerButton.HideButton();
		}

		protected override void OnDisposeEx()
		{
			_offerButton.BuyPersonalOfferClick -= OnBuyPersonalOfferClick;
		}

		protected override async void OnBuyPersonalOfferClick()
		{
			// Clicks report a different action source than the automatic paths.
			await ShowOfferInternal(BuyActionSource.PersonalOffersButtonCounter);
		}

		private async void OnActiveOfferChanged(PersonalOfferV2 personalOffer)
		{
			_offerButton.UpdatePersonalOfferState(personalOffer?.EndTime ?? DateTime.MinValue);
			await ShowOfferInternal(BuyActionSource.PersonalOffersButton);
		}


		private async Task OnShowActiveOfferRequested(Unit value)
		{
			await ShowOfferInternal(BuyActionSource.PersonalOffersButton);
		}


		private async Task ShowOfferInternal(BuyActionSource actionSource)
		{
			var personalOffer = _poService.ActiveOfferV2;
			// True when no popup is open, there is no offer, or the open popup shows another
			// offer. With open popup offerId 5 and active offer 5 the result is false, so the
			// popup is refreshed without waiting; with active offer 6 it is true.
			var popupIsNotShown = _activeBuyOfferController == null
				|| personalOffer == null
				|| _activeBuyOfferController.CurrentOfferV2.offerId != personalOffer.offerId;

			if (_activeBuyOfferController != null && !popupIsNotShown)
			{
				_activeBuyOfferController.RefreshOffer(personalOffer);
				return;
			}

			try
			{
				// Waits for any open popup to finish, so offer 6 above waits until popup 5 closes,
				// and the offer read before the wait is the one shown. Cancelling StopToken ends
				// the wait with a log line and no popup.
				await _semaphoreSlim.WaitAsync(StopToken);
			}
			catch (OperationCanceledException)
			{
				Log.Info("Show personal offer canceled");
				return;
			}

			await SwitchContext.To(_game.GameThreadEnvironment);

			// Checked after the wait and on the game thread, because the controller may have
			// stopped or the offer expired meanwhile. The semaphore is released here since the
			// finally below is not reached.
			if (!IsControllerAlive || personalOffer == null || personalOffer.HasExpired)
			{
				_semaphoreSlim.Release();
				return;
			}
			try
			{
				var buyOfferParams = new BuyPersonalOfferV2Controller.Parameters(personalOffer, actionSource);
				var buyResult = await this.CreateAndAddController<BuyPersonalOfferV2Controller, double>(_controllerFactory, _overlayFactory, cf => cf.CreateEx<BuyPersonalOfferV2Controller, BuyPersonalOfferV2Controller.Parameters>(buyOfferParams, null),
					c =>
					{
						_activeBuyOfferController = c;
						// Runs once the controller is added, recording it so later calls can
						// refresh it, and marking the offer as shown.
						personalOffer.Shown = true;
					});
				if (buyResult.IsCompleted && buyResult.Result > 0)
				{
					// A completed result above zero leads to a fresh fetch of the active offer.
					await _poService.GetActiveOffer();
				}
			}
			finally
			{
				// Cleared before the release, so a waiting call sees no open popup.
				_activeBuyOfferController = null;
				_semaphoreSlim.Release();
			}
		}
	}
}
