/*
 * Fills the raffles part of the payment page popup with golden and silver raffle counts for each
 * purchase option. OnInitialize shows the options without rewards and subscribes to feature-set
 * changes. OnStart fetches rewards by option cost, and OnDispose unsubscribes. If the raffles
 * feature is switched off while running, the controller stops itself.
 */
using System.Linq;
using JetBrains.Annotations;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Raffles.Model;
using BRITEVEX.Shared.Raffles.Service;
using BRITEVEX.Shared.Payments.View.V3;
using Evtero.Ext;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Contracts.Segments;

#pragma warning disable 4014

namespace BRITEVEX.Shared.Payments.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;
    [UsedImplicitly]
    public class PaymentPageRafflesController : SYDENOR.Common.Controllers.Infra.UIControllerBase
    {
        private readonly IRafflesService _rafflesService;
        private readonly PaymentPage<BonusData> _paymentPage;
        private readonly PaymentPagePopup _paymentPagePopup;
        private readonly GameSession _gameSession;

        public PaymentPageRafflesController(PaymentPageRafflesControllerActivationParameters activationParameters, UIFactory uiFactory, IOverlayFactory overlayFactory, IRafflesService rafflesService, GameSession gameSession): base(uiFactory, overlayFactory)
        {
            _rafflesService = rafflesService;
            _paymentPage = activationParameters.PaymentPageModel;
            _paymentPagePopup = activationParameters.PaymentPagePopup;
            _gameSession = gameSession;
        }

        protected override void OnInitialize()
        {
            // Passes null rewards so the tab is set up before any rewards are known;
            // SetupPaymentPage later calls it again with them.
            _paymentPagePopup.InitializeRafflesOnTab(_paymentPage.options, null);
            _gameSession.ActiveFeatureSetChanged += OnActiveFeatureSetChanged;
        }
        
        protected override void OnDispose()
        {
            _gameSession.ActiveFeatureSetChanged -= OnActiveFeatureSetChanged;
        }

        protected override void OnStart()
        {
            SetupPaymentPage();
        }
        
        protected override void OnStop()
        {
        }
        
        public async void SetupPaymentPage()
        {
            // Rewards are requested by option cost, not by option id.
            var costs = _paymentPage.options.Select(o => o.cost).ToArray();
            RafflesPaymentRewardsModel rafflesPaymentRewardsModel = await _rafflesService.GetPaymentRewards(costs);
            if (!IsControllerAlive)
            {
                return;
            }
            // Each reward info becomes one PaymentOptionRaffle of cost, golden count and silver
            // count, with 0 for a missing type. For example, cost 4.99 with only Golden 2 gives
            // (4.99, 2, 0).
            PaymentOptionRaffle[] paymentRafflesRewards = rafflesPaymentRewardsModel.RewardInfos.Select(ri => new PaymentOptionRaffle(ri.Cost, ri.Rewards.GetWithDefault(RaffleType.Golden, 0), ri.Rewards.GetWithDefault(RaffleType.Silver, 0))).ToArray();
            _paymentPagePopup.InitializeRafflesOnTab(_paymentPage.options, paymentRafflesRewards);
        }

        public void OnActiveFeatureSetChanged()
        {
            // Only disabling the feature triggers Stop; re-enabling it does not restart the
            // controller here.
            if (!_gameSession.IsFeatureEnabled(GameFeature.RAFFLES))
            {
                Stop();
            }
        }
    }
}
