/*
 * Shows on a payment popup how many bonus board rolls the selected payment option grants. On start
 * it sends every option that has SKU data to the "Snakes" GetPaymentRewards command, through the
 * RetryIfNoInternetWithPopup execution strategy, then stores the returned rewards and refreshes
 * the shown count. Each later selection change reads the stored rewards again. The controller
 * stops itself when the BoardGame feature is no longer enabled, and stopping hides the dice roll
 * indication.
 */
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.BoardGame.API.Model;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.EventBusExtensions;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.View.V3;
using Core.Utils;
using SM.Segmentation.API;

namespace BRITEVEX.Shared.Payments.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class PaymentPageSnakeAndLaddersController : SYDENOR.Common.Controllers.Infra.UIControllerBase
    {
        private readonly PaymentPage<BonusData> _paymentPage;
        private readonly PaymentPagePopup _paymentPagePopup;
        private readonly GenericCommandProxy _cmdProxy;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IFeatureProvider _featureProvider;

        /// <summary>
        /// Starts as the empty model so a selection made before the rewards arrive still gets a
        /// count instead of reading a null model.
        /// </summary>
        private PaymentRewardsModel _model = PaymentRewardsModel.Empty;

        public PaymentPageSnakeAndLaddersController(PaymentPageSnakeAndLaddersControllerActivationParameters activationParameters, UIFactory uiFactory, IOverlayFactory overlayFactory, GenericCommandProxy cmdProxy, IExecutionStrategies executionStrategies, IFeatureProvider featureProvider) : base(uiFactory, overlayFactory)
        {
            _paymentPage = activationParameters.PaymentPageModel;
            _paymentPagePopup = activationParameters.PaymentPagePopup;
            _cmdProxy = cmdProxy;
            _executionStrategies = executionStrategies;
            _featureProvider = featureProvider;
        }

        protected override void OnInitialize()
        {
            _paymentPagePopup.SelectedOptionChanged += OnPaymentOptionSelected;
            _featureProvider.ActiveFeatureSetChanged += OnActiveFeatureSetChanged;
        }

        protected override void OnDispose()
        {
            _paymentPagePopup.SelectedOptionChanged -= OnPaymentOptionSelected;
            _featureProvider.ActiveFeatureSetChanged -= OnActiveFeatureSetChanged;
        }

        protected override async void OnStart()
        {
            // The load is wrapped by the strategy together with PaymentRewardsModel.Empty and
            // StopToken, and the model it yields replaces _model below.
            var model = await Exec.AsyncBlock(async () =>
                {
                    return await LoadRewards();
                })
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext,
                    PaymentRewardsModel.Empty, StopToken))
                .Build();

            // The await can finish after the controller is gone, so it returns here without
            // touching the popup or its state.
            if (!IsControllerAlive)
            {
                return;
            }

            _model = model;
            // No selection event fires when the rewards arrive, so the count for the option
            // already selected is refreshed by hand.
            OnPaymentOptionSelected();
        }

        protected override void OnStop()
        {
            _paymentPagePopup.GetDiceRolls_HideDiceRollsIndication();
        }

        public async Task<PaymentRewardsModel> LoadRewards()
        {
            // Options without SKU data are left out, so three options where one lacks skuData send
            // a two-element array.
            var options = _paymentPage.options
                .Where(o => o.skuData != null)
                .Select(o => new PaymentOptionData() { sku_id = o.skuData.id, price = o.cost })
                .ToArray();

            var box = new Box<PaymentOptionData[]>(options);
            // A response of any other type becomes null through the as cast.
            var response = await _cmdProxy.Execute("Snakes", "GetPaymentRewards", box) as PaymentRewardsModel;
            return response;
        }

        public void OnPaymentOptionSelected()
        {
            // A negative index or one past the end of the option list leaves the shown count
            // unchanged.
            if (_paymentPagePopup.SelectedIndex < 0 || _paymentPagePopup.SelectedIndex >= _paymentPage.options.Count)
            {
                return;
            }

            var option = _paymentPage.options[_paymentPagePopup.SelectedIndex];
            // Options without SKU data show zero rolls, which matches their absence from the
            // LoadRewards request.
            var rollCount = option.skuData == null ? 0 : _model.GetBoardBonus(new PaymentOptionData() { sku_id = option.skuData.id, price = option.cost });
            _paymentPagePopup.SetSnakeAndLaddersBonusRollCount(rollCount);
        }

        public void OnActiveFeatureSetChanged()
        {
            // Every feature-set change is checked, but only losing BoardGame stops the controller,
            // and turning it back on does not restart it here.
            if (!_featureProvider.IsFeatureEnabled(GameFeature.BoardGame))
            {
                Stop();
            }
        }
    }
}
