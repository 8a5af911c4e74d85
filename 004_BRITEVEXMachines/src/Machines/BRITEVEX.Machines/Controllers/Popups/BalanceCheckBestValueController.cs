/*
 * Decides what to show when the display balance can't cover the current total bet, picking a
 * purchase route by comparing coins-per-dollar values. An active unexpired personal offer goes
 * first, but it gives way to the piggy bank or payment page when the piggy bank yields more coins
 * per dollar. Without such an offer, the piggy bank or payment page is shown directly. Piggy bank
 * declines are counted in the property store, and after enough declines a cooldown timestamp in
 * user settings suppresses the piggy bank for a while. A sufficient balance completes with
 * Continue; every other path ends with Close.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.ConfigurationProvider.Game;
using BRITEVEX.Machines.CoinsPerDollar;
using BRITEVEX.Machines.CoinsPerDollar.Service;
using BRITEVEX.Machines.UI.Popups.BonusOpportunity;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.Machines.UI.Popups.OutOfCoins.Uac;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.PiggyBank.API.Command;
using XLog;
using Evtero.Ext;

namespace BRITEVEX.Machines.Controllers.Popups
{
    public class BalanceCheckBestValueController : ControllerWithResultBase<BalanceCheckResult>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BalanceCheckBestValueController");

        private readonly IPropertyProvider _propertyProvider;
        private readonly IBalanceProvider _balanceProvider;
        private readonly BetManager _betManager;
        private readonly BetCalculator _betCalculator;
        private readonly CommandFactory _commandFactory;
        private readonly IPersonalOffersService _personalOffersService;
        private readonly ICoinsPerDollarService _coinsPerDollarService;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly UserSettingsProvider _userSettingsProvider;

        /// <summary>
        /// Once the decline counter reaches MaxCloseCount, a cooldown of CoolDownExpireHours
        /// starts, during which ShowPiggyOrPpByPriority skips the piggy bank and goes straight to
        /// the payment page.
        /// </summary>
        private const int MaxCloseCount = 3;
        private const int CoolDownExpireHours = 48;
        /// <summary>
        /// Persisted as Unix milliseconds under a user-settings key with a default of 0L, so it
        /// outlives the controller instance; only UpdatePiggyOfferClosedCounter writes it.
        /// </summary>
        private DateTime PiggyBankLastCoolDownTime
        {
            get => _userSettingsProvider.GetProperty("PiggyBankLastCoolDownTimeStamp", 0L).Value.ToDateTime();
            set => _userSettingsProvider.GetProperty("PiggyBankLastCoolDownTimeStamp", 0L).Value = value.ToUnixTimeTotalMilliseconds();
        }
        /// <summary>
        /// Kept in the property provider, a different store from the cooldown timestamp; each read
        /// and each write goes to that store, so the increment and compare below are separate get
        /// and set calls.
        /// </summary>
        private int PiggyOfferClosedCounter { get => _propertyProvider.GetProperty("PiggyOfferClosedCounter", 0); set => _propertyProvider.SetProperty("PiggyOfferClosedCounter", value); }


        public BalanceCheckBestValueController(
            IPropertyProvider propertyProvider,
            IBalanceProvider balanceProvider,
            BetManager betManager,
            BetCalculator betCalculator,
            CommandFactory commandFactory,
            IPersonalOffersService personalOffersService,
            ICoinsPerDollarService coinsPerDollarService,
            IExecutionStrategies executionStrategies,
            UserSettingsProvider userSettingsProvider)
        {
            _propertyProvider = propertyProvider;
            _balanceProvider = balanceProvider;
            _betManager = betManager;
            _betCalculator = betCalculator;
            _commandFactory = commandFactory;
            _personalOffersService = personalOffersService;
            _coinsPerDollarService = coinsPerDollarService;
            _executionStrategies = executionStrategies;
            _userSettingsProvider = userSettingsProvider;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // Enough coins for the current bet, so nothing is shown and the caller continues.
            if (_balanceProvider.Balance.DisplayBalance >= _betManager.TotalBet)
            {
                Complete(BalanceCheckResult.Continue);
                return;
            }
            // Example: balance 500, min bet 100 and total bet 1000 give
            // ChipsNotEnoughForCurrentBet; balance 50 gives ChipsNotEnoughForMinBet. The flow type
            // only decides whether the bet is lowered after a failed purchase.
            var isBalanceAboveMinBet = _balanceProvider.Balance.DisplayBalance >= _betManager.MinTotalBet;
            var flowType = isBalanceAboveMinBet ? TriggerType.ChipsNotEnoughForCurrentBet : TriggerType.ChipsNotEnoughForMinBet;

            Log.Info("Flow type: " + flowType);

            // Once a personal offer is handled, whichever popup it led to, the piggy/payment route
            // and any bet decrease are skipped; the alive check keeps a stopped controller from
            // opening popups.
            var isHandled = await HandlePersonalOffer();
            if (isHandled == false && IsControllerAlive)
                await ManagePiggyAndPaymentPage(flowType);

            // Reached whether or not a purchase happened, so every balance below the total bet
            // ends with Close.
            Complete(BalanceCheckResult.Close);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private async Task<bool> HandlePersonalOffer()
        {

            // An offer counts only when one exists and has not expired; otherwise the caller falls
            // through to ManagePiggyAndPaymentPage.
            var hasActiveOffer = _personalOffersService.ActiveOffer != null && !_personalOffersService.ActiveOffer.HasExpired;

            Log.Info($"Personal Offer exits {hasActiveOffer}");

            if (hasActiveOffer == true)
            {
                await ActivePersonalOfferFlow();
                return true;
            }

            return false;
        }

        private async Task ActivePersonalOfferFlow()
        {
            // The offer is displaced only when the piggy bank is strictly better; then the
            // purchase result is discarded and no bet decrease follows.
            var isPiggyBetterThanActiveOffer = await IsPiggyBetterThanActiveOffer();
            if (isPiggyBetterThanActiveOffer)
                await ShowPiggyOrPpByPriority();
            else
                await ShowPersonalOffer();
        }

        private async Task ManagePiggyAndPaymentPage(TriggerType flowType)
        {
            var isPurchaseSuccessful = await ShowPiggyOrPpByPriority();
            // Only the current-bet flow lowers the bet; when the balance is below even the min
            // bet, no decrease is attempted.
            if (isPurchaseSuccessful == false && flowType == TriggerType.ChipsNotEnoughForCurrentBet)
                DecreaseBet();
        }

        private async Task<bool> ShowPiggyOrPpByPriority()
        {
            if (!IsControllerAlive)
                return false;

            // Example: if the third decline was at 10:00, a check 47 hours later still goes to the
            // payment page, while one 48 hours later compares piggy bank and payment page again.
            if ((DateTime.UtcNow - PiggyBankLastCoolDownTime).TotalHours >= CoolDownExpireHours)
            {
                var isBetterThanPp = await IsPiggyBetterThanPaymentPage();
                if (isBetterThanPp)
                {
                    var isPiggyVisible = await ShowPiggyBank();
                    // A false result from the piggy command counts as a decline, and the payment
                    // page is not offered as a fallback in that case.
                    if (!isPiggyVisible)
                        UpdatePiggyOfferClosedCounter();
                    return isPiggyVisible;
                }
            }

            return await ShowPaymentPage();
        }

        private void UpdatePiggyOfferClosedCounter()
        {
            PiggyOfferClosedCounter++;
            // Reaching MaxCloseCount starts the cooldown and resets the counter, so three more
            // declines are needed for the next cooldown.
            if (PiggyOfferClosedCounter >= MaxCloseCount)
            {
                PiggyBankLastCoolDownTime = DateTime.UtcNow;
                PiggyOfferClosedCounter = 0;
            }
        }

        private Task ShowPersonalOffer()
        {
            Log.Info("Show Personal offer");
            return _personalOffersService.RequestShowActiveOfferAsync();
        }

        private async Task<bool> ShowPaymentPage()
        {
            if (!IsControllerAlive)
                return false;

            Log.Info("Show Payment page");
            var paymentPageResult = await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, TransactionSourceType.OutOfCoins);
            // Counts as a purchase only if the page reports handled and its buy result is a
            // BuyCoinsResult; any other result type gives false.
            return paymentPageResult.IsHandled && paymentPageResult.BuyResult is BuyCoinsResult;
        }

        private Task<bool> ShowPiggyBank()
        {
            Log.Info("Show Piggy bank");
            // The piggy command's Task<bool> is returned directly as the purchase result; a
            // stopped controller gets false without running it.
            return IsControllerAlive == false 
                ? Task.FromResult(false) 
                : _commandFactory.Get<IBuyBreakPiggyBankCommand>().Execute(this, true, true, TransactionSourceType.OutOfCoins_recommendation);
        }

        private void DecreaseBet()
        {
            Log.Info("Bet decrease");
            _betCalculator.DecreaseTotalBetTo(_balanceProvider.Balance.DisplayBalance);
        }

        private async Task<bool> IsPiggyBetterThanActiveOffer()
        {
#pragma warning disable CS1998
            // Failures the execution strategy treats as recoverable become 0.0 instead of
            // throwing, so a failed lookup makes that side lose the comparison.
            var activeOfferCoinsPerDollar = await Exec.AsyncBlock(() => _coinsPerDollarService.GetCoinsPerDollar(CoinsPerDollarType.PersonalOffer))
                                                      .With(func => _executionStrategies.ReturnOnRecoverableException(func, 0.0))
                                                      .Build();
#pragma warning restore CS1998
            var piggyCoinsPerDollar = await Exec.AsyncBlock(() => _coinsPerDollarService.GetCoinsPerDollar(CoinsPerDollarType.PiggyBank))
                                                .With(func => _executionStrategies.ReturnOnRecoverableException(func, 0.0))
                                                .Build();
            // Strict comparison: on a tie, including both lookups falling back to 0.0, the
            // personal offer is shown.
            return piggyCoinsPerDollar > activeOfferCoinsPerDollar;
        }

        private async Task<bool> IsPiggyBetterThanPaymentPage()
        {
            var piggyCoinsPerDollar = await Exec.AsyncBlock(()=> _coinsPerDollarService.GetCoinsPerDollar(CoinsPerDollarType.PiggyBank))
                                                .With(func => _executionStrategies.ReturnOnRecoverableException(func, 0.0))
                                                .Build();
            var ppCoinsPerDollar = await Exec.AsyncBlock(()=> _coinsPerDollarService.GetCoinsPerDollar(CoinsPerDollarType.PaymentPage))
                                             .With(func => _executionStrategies.ReturnOnRecoverableException(func, 0.0))
                                             .Build();
            // Same rule against the payment page: a tie or a failed piggy lookup at 0.0 sends the
            // flow to the payment page.
            return piggyCoinsPerDollar > ppCoinsPerDollar;
        }
    }
}
