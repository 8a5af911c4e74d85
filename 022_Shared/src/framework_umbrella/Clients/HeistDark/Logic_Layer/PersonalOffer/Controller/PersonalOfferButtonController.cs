/*
 * Controller for the personal-offer button that opens the purchase popup. It reacts to three
 * sources: the button's click event, the event-bus message handled by the base class, and the
 * service's ActiveOfferChanged event; all of them end in ShowPersonalOffer. That method drops
 * missing or nearly expired offers, switches to the game thread and refreshes a popup that is
 * already open. Otherwise it opens a new BuyPersonalOfferController, unless the offer was already
 * shown and the call is not forced. On start it tries once without forcing and syncs the button's
 * end time; on stop it unsubscribes and hides the button.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Evtero;
using Evtero.Ext;
using Evtero.Threading;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.PersonalOffers.View;
using EventBus;
using EventBus.Extensions;

namespace BRITEVEX.Shared.PersonalOffers.Controller
{
    public class PersonalOfferButtonController : PersonalOfferButtonControllerBase
    {
        private readonly Game _game;
        private readonly IPersonalOfferButton _personalOfferButton;
        private readonly GameSession _gameSession;
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly PersonalOffersService _personalOffersService;

        private BuyPersonalOfferController _activeBuyPersonalOfferController;

        public PersonalOfferButtonController(
            Game game,
            IPersonalOfferButton personalOfferButton,
            GameSession gameSession,
            IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            PersonalOffersService personalOffersService,
            IEventBusSubscriber eventBusSubscriber)
            : base(eventBusSubscriber)
        {
            _game = game;
            _personalOfferButton = personalOfferButton;
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _personalOffersService = personalOffersService;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        protected override void OnInitializeEx()
        {
            // The click handler is attached at initialization and removed only at disposal, so
            // clicks reach ShowPersonalOffer even while the controller is stopped.
            _personalOfferButton.BuyPersonalOfferClick += OnBuyPersonalOfferClick;
        }

        protected override async Task OnStartAsync()
        {
            await base.OnStartAsync();
            
            _personalOfferButton.LuckySpinOffer = _gameSession.IsFeatureEnabled(GameFeature.PersonalOffer_HighRoller);
            
            // Not forced, so an offer already marked Shown is not reopened on each start.
            await ShowPersonalOffer(false);
            _personalOffersService.ActiveOfferChanged += OnPersonalOffersServiceActiveOfferChanged;
            var activeOffer = _personalOffersService.ActiveOffer;
            // DateTime.MinValue is passed when there is no active offer.
            _personalOfferButton.UpdatePersonalOfferState(activeOffer != null ? activeOffer.EndTime : DateTime.MinValue);
        }

        protected override async Task OnStopAsync()
        {
            await base.OnStopAsync();
            _personalOffersService.ActiveOfferChanged -= OnPersonalOffersServiceActiveOfferChanged;
            _personalOfferButton.HideButton();
                       
        }

        protected override void OnDisposeEx()
        {
            _personalOfferButton.BuyPersonalOfferClick -= OnBuyPersonalOfferClick;
        }

        protected override async void OnBuyPersonalOfferClick()
        {
            await ShowPersonalOffer(true, true);
        }

        private DateTime Now
        {
            get { return DateTime.UtcNow; }
        }

        private Task OnPersonalOffersServiceActiveOfferChanged(PersonalOffer personalOffer)
        {
            _personalOfferButton.UpdatePersonalOfferState(personalOffer != null ? personalOffer.EndTime : DateTime.MinValue);
            // Forced, so a changed offer opens the popup even if it was shown before.
            return ShowPersonalOffer(personalOffer, true);
        }

        private Task ShowPersonalOffer(bool force, bool buyClicked = false)
        {
            return ShowPersonalOffer(_personalOffersService.ActiveOffer, force, buyClicked);
        }

        private async Task ShowPersonalOffer(PersonalOffer personalOffer, bool force, bool buyClicked = false)
        {
            // Offers ending less than one second from now are skipped; for example, EndTime = now
            // + 0.5 s returns here.
            if (personalOffer == null || personalOffer.EndTime < Now.AddSeconds(1))
            {
                return;
            }

            // The steps below run after switching to the game thread environment.
            await SwitchContext.To(_game.GameThreadEnvironment);

            // While a popup is open, a new or changed offer only refreshes it instead of opening a
            // second one.
            if (_activeBuyPersonalOfferController != null)
            {
                _activeBuyPersonalOfferController.RefreshOffer(personalOffer);
                return;
            }

            if (!force && personalOffer.Shown)
            {
                return;
            }

            try
            {
                // A click selects PopupWindow as the action source; automatic showing uses
                // PopUpBubble.
                var parameters = new BuyPersonalOfferController.Parameters(personalOffer, buyClicked ? BuyActionSource.PopupWindow : BuyActionSource.PopUpBubble);
                await this.CreateAndAddController<BuyPersonalOfferController, double>(_controllerFactory, _overlayFactory,
                    cf => cf.CreateEx<BuyPersonalOfferController, BuyPersonalOfferController.Parameters>(parameters),
                    c =>
                    {
                        // The callback stores the created popup so later calls refresh it, and
                        // marks the offer Shown so unforced calls skip it.
                        _activeBuyPersonalOfferController = c;
                        personalOffer.Shown = true;
                    });
            }
            finally
            {
                // The field is cleared when the awaited creation call finishes or throws, so the
                // refresh path above applies only while that call is pending.
                _activeBuyPersonalOfferController = null;
            }
        }
    }
}
