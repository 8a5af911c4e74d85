/*
 * Shows a confirmation popup when the bonus purchase recovery service reports that a purchased
 * bonus was restored, then passes the bonus type on to subscribers once the popup completes.
 * Recovery starts only when RunPurchaseRecovery is called. The handler is already subscribed from
 * OnStart, but until then the _paymentRestoreAllowed flag makes it ignore notifications. The
 * handler moves to the game thread, shows the popup, and fires OnBonusRecovered only when the
 * popup completed and the controller is still alive.
 */
using System;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using Core.Utils;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Threading;
using XLog;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Shared.Payments;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.Sound;
using BRITEVEX.Shared.SoundManagement;
using BRITEVEX.TextResources;
using TJe.UI;

namespace BRITEVEX.Arena.Panels.Bonus
{
    using Game = Evtero.Game;
    using PaymentResultPopup = BRITEVEX.Shared.Payments.View.V3.PaymentResultPopup;
    public class BonusPurchaseRecoveryController : UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BonusPurchaseRecoveryController");
        private readonly Game _game;
        private readonly IBonusPurchaseRecoverService _bonusPurchaseRecoverService;

        /// <summary>
        /// Subscriptions are forwarded to the private AsyncEvent, whose Fire is awaited after a
        /// restored bonus is confirmed.
        /// </summary>
        public event Func<BonusTypeId, Task> OnBonusRecovered
        {
            add => _onBonusRecovered.Fired += value;
            remove => _onBonusRecovered.Fired -= value;
        }

        private readonly AsyncEvent<BonusTypeId> _onBonusRecovered = new AsyncEvent<BonusTypeId>();
        /// <summary>
        /// Set by RunPurchaseRecovery and not cleared anywhere here; it gates notifications that
        /// arrive before recovery was requested.
        /// </summary>
        private bool _paymentRestoreAllowed;

        public BonusPurchaseRecoveryController(Game game,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IBonusPurchaseRecoverService bonusPurchaseRecoverService)
            : base(uiFactory, overlayFactory)
        {
            _game = game;
            _bonusPurchaseRecoverService = bonusPurchaseRecoverService;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _bonusPurchaseRecoverService.BonusRecovered += OnPurchasedBonusRecovered;
        }

        protected override void OnStop()
        {
            _bonusPurchaseRecoverService.BonusRecovered -= OnPurchasedBonusRecovered;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// The flag is set before the service call so that a bonus reported during the run is not
        /// dropped; the controller's StopToken is passed through to the service.
        /// </summary>
        public Task RunPurchaseRecovery()
        {
            Log.Info("RunPurchaseRecovery");
            _paymentRestoreAllowed = true;
            return _bonusPurchaseRecoverService.RunPurchasedBonusesRecovery(StopToken);
        }

        private async Task OnPurchasedBonusRecovered(BonusTypeId bonusType)
        {
            if (!_paymentRestoreAllowed)
            {
                return;
            }

            // The popup and the event both run on the game thread environment.
            await SwitchContext.To(_game.GameThreadEnvironment);

            // Checked again after the context switch, since the controller may have stopped while
            // waiting.
            if (!IsControllerAlive)
            {
                return;
            }

            var result = await ConfirmRestore(bonusType);
            // Checked once more because the popup was awaited; a controller that is no longer
            // alive does not fire the event.
            if (result.IsCompleted && IsControllerAlive)
            {
                await _onBonusRecovered.Fire(bonusType);
            }
        }

        /// <summary>
        /// Starts from the mega-bonus texts. Gold replaces the title and empties the message,
        /// LottoPremium replaces the message and the button name, and every other type keeps the
        /// defaults. Example: Gold gives the golden-spin title, an empty second line and the
        /// spin-now button.
        /// </summary>
        private Task<OperationResult<SuccessPaymentPopupResult>> ConfirmRestore(BonusTypeId bonusType)
        {
            var title = AppResources.Popups_line_YouPurchaseIsConfirmed;
            var message = AppResources.Popups_line_ClickToPlayMegaBonus;
            var buttonName = AppResources.Popups_btnName_SpinNow;
            switch (bonusType)
            {
                case BonusTypeId.Gold:
                    title = AppResources.Popups_line_ClickToPlayGoldenSpin;
                    message = string.Empty;
                    break;
                case BonusTypeId.LottoPremium:
                    message = AppResources.Popups_line_ClickToPlayLottoPremiumBonus;
                    buttonName = AppResources.Popups_btnName_GetItNow;
                    break;
            }

            return this.CreateAndShowPopup<SuccessPaymentPopupResult, BonusPurchaseRecoveryController, AbstractNode>(
                () =>
                {
                    // Title and message are joined with CRLF into one body. The close mode is
                    // CustomOnly, and the balance animator's fade is set to 0 before the popup is
                    // handed back to CreateAndShowPopup.
                    var popup = UIFactory.CreateAndInitialize<PaymentResultPopup>()
                        .AsSuccess(AppResources.Popups_title_SuccessEMark, title + "\r\n" + message, buttonName, CloseModes.CustomOnly);
                    popup.BalanceIndicationAnimator.SetFade(0.0f);
                    return popup;
                });
        }
    }
} 
