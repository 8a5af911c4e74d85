/*
 * Keeps the bottom panel's booster indicators in step with the boosters service: it shows or hides
 * the Bonanza badge and the boost-me button, and watches the StarDice booster until it expires.
 * OnStart subscribes to changes in the service's booster list and to the view's boost-me click.
 * OnStop removes those handlers and any handlers still attached to the cached booster instances.
 * Each Show method detaches from the previously cached booster before fetching the current one, so
 * repeated calls do not stack handlers. Every booster change ends in RaiseBoostersChangedEvent,
 * which refreshes the session's star-dice data and bubbles a BoostersChangedEvent upward.
 */
using Core.Utils;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Boosters.API.Model.Boosters;
using BRITEVEX.Boosters.API.Service;
using SM.Localization.API.PluralText;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Boosters.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.ScreenManagement;
using BRITEVEX.TextResources;
using System;
using System.Threading.Tasks;
using TJe.UI;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Shared.Sound;
using BRITEVEX.Shared.SoundManagement;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.Promotion.Bottom;

namespace BRITEVEX.Arena.Panels.Bonus
{
    public class BonusBoostersController : ControllerBase
    {
        protected readonly IBoostersService BoostersService;
        protected readonly GameSession GameSession;

        private readonly IPluralTextResolver _textResolver;

        /// <summary>
        /// Last Bonanza instance fetched by ShowBonanzaInfo, kept so that its TimerElapsed and
        /// Finished handlers can be detached later; it stays null until a Bonanza is first shown.
        /// </summary>
        private BonanzaBooster _bonanza;
        /// <summary>
        /// Last StarDice instance fetched by ShowStarDiceInfo, kept for the same reason; it stays
        /// null until an active StarDice is first seen.
        /// </summary>
        private StarDiceBooster _starDice;
        private readonly CommandFactory _commandFactory;

        public BonusBoostersController(IBoostersService boostersService,
                                       GameSession gameSession,
                                       CommandFactory commandFactory,
                                       IPluralTextResolver textResolver)
        {
            BoostersService = boostersService;
            GameSession = gameSession;
            _commandFactory = commandFactory;
            _textResolver = textResolver;
        }

        public override bool HasFastInitialization => true;

        /// <summary>
        /// Looked up through PropertyHolder on every access rather than stored in a field.
        /// </summary>
        protected IBoostersPromotionView BoostersPromotionView => BottomPanelPromotionsView.BoostersPromotionView;

        private IBottomPanelPromotionsView BottomPanelPromotionsView => PropertyHolder.Get<IBottomPanelPromotionsView>();

        /// <summary>
        /// A ready bonus only hides the Bonanza badge and returns early, leaving StarDice alone.
        /// Otherwise both indicators are refreshed, and each Show method does nothing for an
        /// inactive booster.
        /// </summary>
        public virtual void UpdateBoosters(bool isBonusReady)
        {
            if (isBonusReady)
            {
                HideBonanzaInfo();
                return;
            }

            ShowBoosterInfo();
        }

        private void ShowBoosterInfo()
        {
            ShowBonanzaInfo();
            ShowStarDiceInfo();
        }

        /// <summary>
        /// The button is shown only when no Bonanza is running and the current bonus is a mega
        /// bonus; in every other case it is hidden. Example: with an active Bonanza the button is
        /// hidden and false is returned.
        /// </summary>
        public bool TryShowBonanzaBoostMe()
        {
            var isBoostMeShowed = !BoostersService.IsBonanzaActive && GameSession.BonusModel.IsMegaBonus;
            if (isBoostMeShowed)
            {
                // IsMegaBonus is always true here, because the condition above requires it.
                BoostersPromotionView.ShowBonanzaBoostMeButton(GameSession.BonusModel.IsMegaBonus);
            }
            else
            {
                HideBoostMe();
            }

            return isBoostMeShowed;
        }

        public void HideBoostMe()
        {
            BoostersPromotionView.HideBonanzaBoostMeButton(GameSession.BonusModel.IsMegaBonus);
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// StarDice is picked up at once so its expiry is observed before any list change; the base
        /// class leaves the Bonanza badge to UpdateBoosters and to list changes.
        /// </summary>
        protected override void OnStart()
        {
            ShowStarDiceInfo();
            BoostersService.Boosters.ItemsChanged += BoostersServiceOnBoostersChanged;
            BoostersPromotionView.BonanzaBoostMeClicked += OnBonanzaBoostMeClicked;
        }

        /// <summary>
        /// The null checks cover boosters that were never shown; without this block a stopped
        /// controller would still receive timer and finish callbacks.
        /// </summary>
        protected override void OnStop()
        {
            BoostersService.Boosters.ItemsChanged -= BoostersServiceOnBoostersChanged;
            BoostersPromotionView.BonanzaBoostMeClicked -= OnBonanzaBoostMeClicked;
            if (_bonanza != null)
            {
                _bonanza.TimerElapsed -= BonanzaOnTimerElapsed;
                _bonanza.Finished -= (Action)BonanzaOnFinished;
            }

            if (_starDice != null)
            {
                _starDice.Finished -= (Action)StarDiceOnFinished;
            }
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Runs on each Bonanza timer tick. It builds a fresh plural-aware resolver from the
        /// mega-bonanza container art with the given template, lets the booster format its
        /// remaining time with it, and pushes the text to the badge.
        /// </summary>
        private void BonanzaOnTimerElapsed()
        {
            var resolver = _textResolver.InitFromArt(BottomPanelPromotionsView.MegaBonanzaContainer, "extraTimeTxt_day_{0}");

            var timeFormat = _bonanza.GetRemainingTimeWithIncrement(resolver);
            BoostersPromotionView.UpdateBonanzaTimer(timeFormat);
        }

        /// <summary>
        /// Detaches itself first so the finished booster cannot call back again, then removes the
        /// badge and announces the change.
        /// </summary>
        private void BonanzaOnFinished()
        {
            _bonanza.TimerElapsed -= BonanzaOnTimerElapsed;
            _bonanza.Finished -= BonanzaOnFinished;

            HideBonanzaInfo();
            RaiseBoostersChangedEvent();
        }

        /// <summary>
        /// An active Bonanza always hides the boost-me button, but the badge is shown only while
        /// the bonus is not ready, which matches UpdateBoosters hiding it for a ready bonus. The
        /// change event is raised even when neither booster is active.
        /// </summary>
        protected virtual void BoostersServiceOnBoostersChanged()
        {
            if (BoostersService.IsBonanzaActive)
            {
                BoostersPromotionView.HideBonanzaBoostMeButton(GameSession.BonusModel.IsMegaBonus);

                if (!GameSession.BonusModel.IsReady)
                {
                    ShowBonanzaInfo();
                }
            }

            if (BoostersService.IsStarDiceActive)
            {
                ShowStarDiceInfo();
            }

            RaiseBoostersChangedEvent();
        }

        /// <summary>
        /// Does nothing unless Bonanza is active. With the HrPower promotion enabled, the badge
        /// also shows the white-wedge multiplier computed from the session; otherwise it shows only
        /// the booster's own multiplier.
        /// </summary>
        protected void ShowBonanzaInfo()
        {
            if (!BoostersService.IsBonanzaActive)
            {
                return;
            }

            // Detaching before reassigning means a replaced or re-fetched instance ends up with
            // exactly one handler of each kind.
            if (_bonanza != null)
            {
                _bonanza.TimerElapsed -= BonanzaOnTimerElapsed;
                _bonanza.Finished -= BonanzaOnFinished;
            }

            _bonanza = BoostersService.Boosters.Get<BonanzaBooster>();
            _bonanza.TimerElapsed += BonanzaOnTimerElapsed;
            _bonanza.Finished += BonanzaOnFinished;

            var currentMultiplier = _bonanza.Multiplier;

            if (GameSession.Promotions.IsEnabled(GamePromotion.HrPower))
            {
                var whiteMultiplier = _bonanza.GetWhiteMultiplier(GameSession);
                BoostersPromotionView.ShowBonanzaBadgeWithDoubleWhiteWedge(currentMultiplier, whiteMultiplier);
            }
            else
            {
                BoostersPromotionView.ShowBonanzaBadge(currentMultiplier);
            }
        }

        private void HideBonanzaInfo()
        {
            BoostersPromotionView.HideBonanzaBadge();
        }

        protected void ShowStarDiceInfo()
        {
            if (!BoostersService.IsStarDiceActive)
            {
                return;
            }

            if (_starDice != null)
            {
                _starDice.Finished -= (Action)StarDiceOnFinished;
            }

            _starDice = BoostersService.Boosters.Get<StarDiceBooster>();
            _starDice.Finished += (Action)StarDiceOnFinished;
        }

        /// <summary>
        /// Waits for the service's expiry presentation to finish before raising the change event,
        /// so listeners see the state after expiry.
        /// </summary>
        private async void StarDiceOnFinished()
        {
            _starDice.Finished -= (Action)StarDiceOnFinished;

            await BoostersService.ShowExpired(this, BoosterType.StarDice);
            RaiseBoostersChangedEvent();
        }

        private async void OnBonanzaBoostMeClicked()
        {
            await OpenPaymentPage();
        }

        private async Task OpenPaymentPage()
        {
            await _commandFactory.Get<IOpenPaymentPageCommand>().Execute(this, TransactionSourceType.HrBonanzaBoostMeBottomPanel, PaymentPageTabs.HappyRichCards);
        }

        /// <summary>
        /// Every booster change passes through here. The session's star-dice bonus is updated from
        /// the service's expiry time before the event bubbles, so handlers of the event read an
        /// updated session.
        /// </summary>
        protected void RaiseBoostersChangedEvent()
        {
            GameSession.UpdateStarDiceBonus(BoostersService.StarDiceExpireTime);
            DispatchBubblingEvent(BoostersChangedEvent.Instance);
        }
    }
} 
