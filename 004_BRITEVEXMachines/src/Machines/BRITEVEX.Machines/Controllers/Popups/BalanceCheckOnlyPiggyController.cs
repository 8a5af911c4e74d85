/*
 * Handles a balance below the total bet by showing the out-of-coins popup first, then trying the
 * piggy bank, then a personal offer. The payment page comes last, and only when the piggy bank
 * sold nothing and no offer was shown. Afterwards, a failed purchase lowers the bet in both flow
 * types, and in the current-bet flow a persisted flag under the ShowNotEnoughCoinsPopup key is
 * flipped. Each step checks IsControllerAlive, so a stopped controller stops opening popups.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.View;
using SYDENOR.Common.Controllers;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Contracts.Property;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Contracts.Boosters;
using BRITEVEX.Machines.ConfigurationProvider.Game;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.PiggyBank.API.Service;
using XLog;

namespace BRITEVEX.Machines.Controllers.Popups
{
    public class BalanceCheckOnlyPiggyController : ControllerWithResultBase<BalanceCheckResult>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BalanceCheckOnlyPiggyController");
        private readonly IBalanceProvider _balanceProvider;
        private readonly IPropertyProvider _propertyProvider;
        private readonly BetManager _betManager;
        private readonly BetCalculator _betCalculator;
        private readonly IUIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly IPersonalOffersService _personalOffersService;
        private readonly IPiggyBankSettings _piggyBankSetting;

        /// <summary>
        /// Reads and writes the same property key that BalanceCheckClassicController sets, so both
        /// controllers share this flag.
        /// </summary>
        private bool ShowOutOfCoinsPopupNextTime
        {
            get => _propertyProvider.GetProperty("ShowNotEnoughCoinsPopup", false);
            set => _propertyProvider.SetProperty("ShowNotEnoughCoinsPopup", value);
        }

        public BalanceCheckOnlyPiggyController(
            IBalanceProvider balanceProvider,
            IPropertyProvider propertyProvider,
            BetManager betManager,
            BetCalculator betCalculator,
            IUIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            ICommandFactory commandFactory,
            IPersonalOffersService personalOffersService,
            IPiggyBankSettings piggyBankSettings)
        {
            _balanceProvider = balanceProvider;
            _propertyProvider = propertyProvider;
            _betManager = betManager;
            _betCalculator = betCalculator;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _commandFactory = commandFactory;
            _personalOffersService = personalOffersService;
            _piggyBankSetting = piggyBankSettings;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            if (_balanceProvider.Balance.DisplayBalance >= _betManager.TotalBet)
            {
                Complete(BalanceCheckResult.Continue);
                return;
            }

            // Example: balance 500 with min bet 100 selects ChipsNotEnoughForCurrentBet; balance
            // 50 selects ChipsNotEnoughForMinBet.
            var flowType = ChooseFlowType(_balanceProvider.Balance.DisplayBalance, _betManager.MinTotalBet);

            // The popup's result does not choose the next step; the piggy and payment sequence
            // follows in every case.
            await ShowOutOfCoinsPopup();

            var isPurchaseSuccessful = await ShowPiggyAndPaymentPage(flowType);
            // Only the current-bet flow touches the flag; a min-bet run leaves the stored value as
            // it is.
            if (flowType == TriggerType.ChipsNotEnoughForCurrentBet)
                ToggleOutOfCoinsPopup(isPurchaseSuccessful);

            // Runs for both flow types; an activated personal offer still yields false here, so
            // the bet is lowered after it too.
            if (IsControllerAlive)
                DecreaseBet(isPurchaseSuccessful);
            
            Complete(BalanceCheckResult.Close);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        [SuppressMessage("ReSharper", "ConditionIsAlwaysTrueOrFalse")]
        private TriggerType ChooseFlowType(double displayBalance, double minBet)
        {
            var flowType = displayBalance >= minBet ? TriggerType.ChipsNotEnoughForCurrentBet : TriggerType.ChipsNotEnoughForMinBet;
            Log.Info($"Flow type: {flowType}");
            return flowType;
        }

        private async Task<bool> ShowPiggyAndPaymentPage(TriggerType flowType)
        {
            if (!IsControllerAlive)
                return false;

            var isPurchased = await ShowPiggyBank();
            var isOfferActivated = false;
            // The offer is tried only when the piggy bank was not bought.
            if (isPurchased == false)
                isOfferActivated = await TriggerAndShowPersonalOffer(flowType);

            // If the controller stopped during the piggy or offer step, the result so far is
            // returned without opening the payment page.
            if (!IsControllerAlive)
                return isPurchased;

            // A shown offer suppresses the payment page even though no purchase is recorded.
            if (isPurchased == false && IsControllerAlive && !isOfferActivated)
                isPurchased = await ShowPaymentPage();

            return isPurchased;
        }

        private void ToggleOutOfCoinsPopup(bool isPurchaseSuccessful)
        {
            // Example: a failure with stored false gives true, and the next failure with stored
            // true gives false, so repeated failures alternate; any successful purchase stores
            // false.
            ShowOutOfCoinsPopupNextTime = isPurchaseSuccessful == false && ShowOutOfCoinsPopupNextTime == false;
        }

        private async Task<OutOfCoinsResult> ShowOutOfCoinsPopup()
        {
            var result = await this.CreateAndShowPopup(
                _loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<OutOfCoinsPopup>());
            // A popup that did not complete is treated as Continue.
            return result.IsCompleted ? result.Result : OutOfCoinsResult.Continue;
        }

        private Task<bool> ShowPiggyBank()
        {
            // A locked piggy bank or a stopped controller gives false without running the command,
            // sending the flow on to the personal offer.
            return _piggyBankSetting.IsPiggyUnlocked == false || !IsControllerAlive
                ? Task.FromResult(false)
                : _commandFactory.Get<IBuyBreakPiggyBankCommand>().Execute(this, true, true, TransactionSourceType.OutOfCoins_piggybank_recommendation);
        }

        private async Task<bool> TriggerAndShowPersonalOffer(TriggerType flowType)
        {
            if (!IsControllerAlive)
                return false;

            // Returns true once an active unexpired offer is requested, whatever the player does;
            // otherwise it returns the TriggerOffer result.
            var isOfferAvailable = _personalOffersService.ActiveOffer != null && !_personalOffersService.ActiveOffer.HasExpired;
            if (isOfferAvailable)
                await _personalOffersService.RequestShowActiveOfferAsync();
            else
                isOfferAvailable = await _personalOffersService.TriggerOffer(flowType);
            return isOfferAvailable;
        }

        private async Task<bool> ShowPaymentPage()
        {
            if (!IsControllerAlive)
                return false;

            var paymentPageResult = await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, TransactionSourceType.OutOfCoins);
            // Only a handled page whose buy result is a BuyCoinsResult counts as a purchase.
            return paymentPageResult.IsHandled && paymentPageResult.BuyResult is BuyCoinsResult;
        }

        private void DecreaseBet(bool isPurchaseSuccessfull)
        {
            if (isPurchaseSuccessfull == false)
                _betCalculator.DecreaseTotalBetTo(_balanceProvider.Balance.DisplayBalance);
        }
    }
}
