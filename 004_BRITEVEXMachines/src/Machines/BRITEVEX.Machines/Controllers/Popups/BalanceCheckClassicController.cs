/*
 * Handles a balance below the total bet with a fixed popup sequence rather than a value
 * comparison. Above the min bet, it tries a personal offer, then a not-enough-coins popup that
 * leads either to the payment page or to breaking the piggy bank, and it lowers the bet if the
 * piggy bank is not bought. Below the min bet, it tries a personal offer, then an out-of-coins
 * popup that may open the payment page. The balance checks and the bet decrease are virtual, so a
 * subclass can compare against other values or replace the decrease.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.View;
using SYDENOR.Common.Controllers;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.Machines.UI.Popups.OutOfCoins.Uac;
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

namespace BRITEVEX.Machines.Controllers.Popups
{
    public class BalanceCheckClassicController : ControllerWithResultBase<BalanceCheckResult>
    {
        /// <summary>
        /// Protected so subclasses can read the balance in their overridden checks.
        /// </summary>
        protected readonly IBalanceProvider BalanceProvider;
        private readonly IPersonalOffersService _personalOffersService;
        private readonly IPropertyProvider _propertyProvider;
        private readonly BetManager _betManager;
        private readonly BetCalculator _betCalculator;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly CommandFactory _commandFactory;
        private readonly IPiggyBankSettings _piggyBankSetting;

        public BalanceCheckClassicController(
            IBalanceProvider balanceProvider,
            IPropertyProvider propertyProvider,
            BetManager betManager,
            BetCalculator betCalculator,
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            IPersonalOffersService personalOffersService,
            IPiggyBankSettings piggyBankSettings)
        {
            BalanceProvider = balanceProvider;
            _personalOffersService = personalOffersService;
            _propertyProvider = propertyProvider;
            _betManager = betManager;
            _betCalculator = betCalculator;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _commandFactory = commandFactory;
            _piggyBankSetting = piggyBankSettings;
        }

        /// <summary>
        /// Write-only here; BalanceCheckOnlyPiggyController reads the same property key through
        /// ShowOutOfCoinsPopupNextTime.
        /// </summary>
        private bool ShowNotEnoughCoinsPopup { set => _propertyProvider.SetProperty("ShowNotEnoughCoinsPopup", value); }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // Virtual check: by default, a balance at or above the total bet lets the caller
            // continue without any popup.
            if (VerifyBalanceWithTotalBet())
            {
                Complete(BalanceCheckResult.Continue);
                return;
            }

            // Stop is checked before each popup step, so a stopped controller completes with Close
            // instead of opening UI.
            var stopToken = StopToken;
            if (stopToken.IsCancellationRequested)
            {
                Complete(BalanceCheckResult.Close);
                return;
            }

            if (VerifyBalanceWithMinTotalBet())
            {
                bool show;
                // The loading overlay covers only the offer lookup and is disposed before the next
                // popup opens.
                using (_loadingOverlayFactory.Show(ViewContext))
                {
                    show = await TriggerAndShowPersonalOffer(TriggerType.ChipsNotEnoughForCurrentBet);
                }

                // A shown or triggered offer ends the flow, and no coins popup follows.
                if (show)
                {
                    Complete(BalanceCheckResult.Close);
                    return;
                }

                stopToken = StopToken;
                if (stopToken.IsCancellationRequested)
                {
                    Complete(BalanceCheckResult.Close);
                    return;
                }

                var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<NotEnoughCoinsPopup>());
                // A popup closed without completing, or with any result other than BuyCoins, goes
                // to the piggy bank branch.
                if (result.IsCompleted && result.Result == OutOfCoinsResult.BuyCoins)
                {
                    var bought = await BuyCoins(TransactionSourceType.NotEnoughCoins);
                    if (bought)
                    {
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                    }
                    else
                    {
                        // Failed payment-page purchase: the flag is set, the bet is left unchanged
                        // and the flow closes at the end of the method.
                        ShowNotEnoughCoinsPopup = true;
                    }
                }
                else
                {
                    var bought = await BuyBreakPiggyBank();
                    if (bought)
                    {
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                    }
                    else
                    {
                        // Neither the popup's coin route nor the piggy bank produced a purchase,
                        // so the bet is lowered through the virtual decrease.
                        DecreaseTotalBetToBalance();
                        ShowNotEnoughCoinsPopup = false;
                        Complete(BalanceCheckResult.Close);
                    }
                }
            }
            else
            {
                bool show;
                using (_loadingOverlayFactory.Show(ViewContext))
                {
                    show = await TriggerAndShowPersonalOffer(TriggerType.ChipsNotEnoughForMinBet);
                }

                if (show)
                {
                    Complete(BalanceCheckResult.Close);
                    return;
                }

                stopToken = StopToken;
                if (stopToken.IsCancellationRequested)
                {
                    Complete(BalanceCheckResult.Close);
                    return;
                }

                // Unlike the not-enough-coins popup, this one is created within the controller's
                // Scope.
                var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.WithScope(Scope).CreateAndInitialize<OutOfCoinsPopup>());
                // Below the min bet there is no piggy attempt and no bet decrease, and the
                // purchase result is not used.
                if (result.IsCompleted && result.Result == OutOfCoinsResult.BuyCoins)
                    await BuyCoins(TransactionSourceType.OutOfCoins);
            }

            Complete(BalanceCheckResult.Close);
        }

        private async Task<bool> TriggerAndShowPersonalOffer(TriggerType flowType)
        {
            if (!IsControllerAlive)
                return false;

            // Returns true after requesting an active offer, whatever the player does with it;
            // without one, TriggerOffer decides for the given flow type.
            var isOfferAvailable = _personalOffersService.ActiveOffer != null && !_personalOffersService.ActiveOffer.HasExpired;
            if (isOfferAvailable)
                await _personalOffersService.RequestShowActiveOfferAsync();
            else
                isOfferAvailable = await _personalOffersService.TriggerOffer(flowType);
            return isOfferAvailable;
        }

        protected virtual void DecreaseTotalBetToBalance()
        {
            _betCalculator.DecreaseTotalBetTo(BalanceProvider.Balance.DisplayBalance);
        }

        protected virtual bool VerifyBalanceWithMinTotalBet()
        {
            return BalanceProvider.Balance.DisplayBalance >= _betManager.MinTotalBet;
        }

        protected virtual bool VerifyBalanceWithTotalBet()
        {
            return BalanceProvider.Balance.DisplayBalance >= _betManager.TotalBet;
        }

        private async Task<bool> BuyCoins(TransactionSourceType transactionSourceType)
        {
            var paymentPageResult = await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, transactionSourceType);
            // A purchase counts only when the page is handled and its buy result is a
            // BuyCoinsResult.
            return paymentPageResult.IsHandled && paymentPageResult.BuyResult is BuyCoinsResult;
        }

        private Task<bool> BuyBreakPiggyBank()
        {
            // A locked piggy bank counts as no purchase without running the command, which leads
            // to the bet decrease in OnStart.
            if (!_piggyBankSetting.IsPiggyUnlocked)
                return Task.FromResult(false);

            return _commandFactory.Get<IBuyBreakPiggyBankCommand>()
                                  .Execute(this, true, true, TransactionSourceType.OutOfCoins_piggybank);
        }
        
        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
