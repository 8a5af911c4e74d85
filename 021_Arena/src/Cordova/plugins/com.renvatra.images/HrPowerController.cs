/*
 * Drives the HrPower promotion on the bottom panel: it wires the bonus view's HrPower and
 * get-it-now buttons, decides when the reminder tooltip may appear, and opens the payment page on
 * purchase. Indication updates and view binding are delegated to the special bonus promotion
 * behaviour, which also reports whether the HrPower indication is currently shown. OnStart and
 * OnStop attach and detach the two button handlers on the BonusPromotionView looked up through
 * PropertyHolder. Showing the tooltip and the buy action each log an analytics event in the
 * transaction funnel before acting.
 */
using Core.Utils;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Model;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.TextResources;
using System;
using TJe.UI;
using BRITEVEX.Arena.Panels.Bonus.Behaviour;
using BRITEVEX.Arena.Panels.Promotion.Bottom;

namespace BRITEVEX.Arena.Panels.Bonus
{
    public class HrPowerController : ControllerBase
    {
        private readonly GameSession _gameSession;
        private readonly ICommandFactory _commandFactory;
        private readonly HrPowerSettings _hrPowerSettings;
        private readonly RenvatraAnalytics _analytics;
        private readonly ISpecialBonusPromotionInidicationBehaviour _specialBonusPromotionBehaviour;

        protected bool IsIndicatorHrPowerShown = false;

        public HrPowerController(GameSession gameSession,
                                 HrPowerSettings bonusShorterIterationReminderSettings,
                                 RenvatraAnalytics analytics,
                                 ICommandFactory commandFactory,
                                 ISpecialBonusPromotionInidicationBehaviour specialSpecialBonusPromotionBehaviour)
        {
            _gameSession = gameSession;
            _hrPowerSettings = bonusShorterIterationReminderSettings;
            _analytics = analytics;
            _commandFactory = commandFactory;
            _specialBonusPromotionBehaviour = specialSpecialBonusPromotionBehaviour;
        }

        public override bool HasFastInitialization => true;

        protected IBottomPanelPromotionsView BottomPanelPromotionsView => PropertyHolder.Get<IBottomPanelPromotionsView>();

        /// <summary>
        /// Skips when the boost-me button is showing or the reminder rules fail. Otherwise it shows
        /// the tooltip only when the special bonus counter is exactly 1 and the settings allow a
        /// tooltip after the animation. A null BonusModel makes the counter comparison false, so
        /// nothing is shown.
        /// </summary>
        public virtual void ShowHrPowerTooltip()
        {
            if (BottomPanelPromotionsView.BoostersPromotionView.IsBonanzaBoostMeShowed || !ShouldShowHrPowerReminderTooltip())
            {
                return;
            }

            if (_gameSession.BonusModel?.SpecialBonusCounter == 1 && _hrPowerSettings.ShowTooltipAfterAnim)
            {
                ShowHrPowerReminderTooltip();
            }
        }

        public virtual void ShowHrPower()
        {
            _specialBonusPromotionBehaviour.UpdateHrIndication();
        }

        /// <summary>
        /// Hands both the bonus view and the white-wedge view to the behaviour.
        /// </summary>
        public void ShowMegaBonusPromo()
        {
            _specialBonusPromotionBehaviour.SetBonusView(BottomPanelPromotionsView.BonusPromotionView, 
                BottomPanelPromotionsView.WhiteWedgesPromotionView);
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            BottomPanelPromotionsView.BonusPromotionView.HrPowerBtnClicked += OnBonusClicked;
            BottomPanelPromotionsView.BonusPromotionView.GetItNowBtnClicked += OnHrPowerGetItNowClicked;
        }

        protected override void OnStop()
        {
            BottomPanelPromotionsView.BonusPromotionView.HrPowerBtnClicked -= OnBonusClicked;
            BottomPanelPromotionsView.BonusPromotionView.GetItNowBtnClicked -= OnHrPowerGetItNowClicked;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Without a bonus model, only the improve setting decides. With one, all of these must
        /// hold: improve is enabled, the player is not a recent payer, the bonus type is neither
        /// Bus nor Treasure, and the behaviour reports the indication as shown. Example: improve on
        /// with a Bus bonus gives false.
        /// </summary>
        private bool ShouldShowHrPowerReminderTooltip()
        {
            if (_gameSession.BonusModel == null)
            {
                return _hrPowerSettings.IsImproveEnabled;
            }

            return _hrPowerSettings.IsImproveEnabled && !_gameSession.BonusModel.RecentPayer &&
                _gameSession.BonusModel.BonusTypeId != BonusTypeId.Bus && _gameSession.BonusModel.BonusTypeId != BonusTypeId.Treasure && 
                _specialBonusPromotionBehaviour.IsIndicationHrPowerShown;
        }

        /// <summary>
        /// Logs the impression, tagged with the HrPower promotion id, before the tooltip is shown.
        /// </summary>
        private void ShowHrPowerReminderTooltip()
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogImpressionEvent((int)GamePromotion.HrPower))
                .ApplyFunnel("transaction").Build());

            BottomPanelPromotionsView.BonusPromotionView.ShowHrPowerReminderTooltip();
        }

        /// <summary>
        /// Requires an idle dispatcher and a bonus that exists and is not ready. The IsReady ==
        /// false comparison excludes a null model, unlike ShouldShowHrPowerReminderTooltip, which
        /// accepts one.
        /// </summary>
        private void OnBonusClicked()
        {
            if (BottomPanelPromotionsView.Dispatcher.IsFree && _gameSession.BonusModel?.IsReady == false && ShouldShowHrPowerReminderTooltip())
            {
                ShowHrPowerReminderTooltip();
            }
        }

        /// <summary>
        /// Logs a buy-now action, then opens the payment page on the power-up tab with the
        /// bottom-panel source.
        /// </summary>
        private async void OnHrPowerGetItNowClicked()
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogActionEvent((int)GamePromotion.HrPower, (int)PromotionDialogAction.BuyNow))
                .ApplyFunnel("transaction").Build());
            await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, TransactionSourceType.HrPowerBottomPanel, PaymentPageTabs.PowerUp);
        }
    }
}
