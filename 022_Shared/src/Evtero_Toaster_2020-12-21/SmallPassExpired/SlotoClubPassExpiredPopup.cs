/*
 * Popup for an expired club pass: it shows the days spent in the club and counts the turned coins
 * up from zero. WithData fills the texts and logs analytics. For a non-zero amount, it also raises
 * the real balance at once and hooks the balance animator's RunUpdateBalance to a DecreaseDelta
 * call on the balance updater. A "start_count_coins" event from the _passExpired scene starts the
 * count-up. The collect button and the back button share CollectAndClose, which either closes
 * straight away or runs the balance animation. The popup implements IBalanceIndication and passes
 * itself to its BalanceIndicationAnimator.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Facebook;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.Contracts.Balance;
using SM.Localization.API.PluralText;
using BRITEVEX.Messaging.Messages;
using BRITEVEX.Shared.SlotoClub.Command;

namespace BRITEVEX.Shared.SlotoClub.UI
{
    [SceneResource("SlotoClub/Popups/sceneEnterSecondPassPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V1)]
    public partial class SlotoClubPassExpiredPopup : PopupV3<SlotoClubPopupResult>, IBalanceIndication
    {
        /// <summary>
        /// Duration passed to LinearInterpolationAsync for the coin count-up.
        /// </summary>
        private const int CoinsAnimationDuration = 2500;
        public readonly BalanceIndicationAnimator BalanceIndicationAnimator;
        private readonly SlotoClubCoinsAnimation _coinsAnimation;
        private readonly IBalanceUpdater _balanceUpdater;
        private readonly IBalanceProvider _balanceProvider;
        private readonly RenvatraAnalytics _analytics;
        private bool _isNeedUpdateBalance;
        private double _turnedCoins;
        private readonly IPluralTextResolver _textResolver;

        public void CloseWithResult()
        {
            // Every close goes through this single result, whichever path triggered it.
            DoClose(SlotoClubPopupResult.CloseAndCollectAndContinuePlay);
        }

        public void DisableButtons()
        {
            _collectAndPlayBtn.Disabled = true;
        }

        public void FadeOutAction()
        {
        }

        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            // Returned with no properties set, so the configuration keeps its defaults.
            return new BalanceIndicationConfiguration
            {
            };
        }

        public void PlayCoinsSound()
        {
        }

        public SlotoClubPassExpiredPopup(ContainerNode node,
            Evtero.Content.IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings,
            IBalanceUpdater balanceUpdater,
            IBalanceProvider balanceProvider,
            IUIFactory uiFactory,
            RenvatraAnalytics analytics,
            IPluralTextResolver textResolver) : base(node, contentManager)
        {
            _balanceUpdater = balanceUpdater;
            _balanceProvider = balanceProvider;
            _analytics = analytics;
            _collectAndPlayBtn.Clicked += CollectAndClose;
            BalanceIndicationAnimator = new BalanceIndicationAnimator(balanceIndicationSettings, BalanceIndicationScreen.SlotoClub,
                this, this, false, 0.8f);
            // The count-up is tied to the scene's own animation event rather than to OnShow, so
            // the number starts moving when the art reaches that point.
            _passExpired.EventFilters.Add(new EventFilterByEventName("start_count_coins", () => { ShowTurnedCoinsAnimation(); }));
            _coinsAnimation = uiFactory.CreateAndInitialize<SlotoClubCoinsAnimation>();
            AddChild(_coinsAnimation);
            // The resolver is bound to text variants under _tmerContainer that follow the
            // "counterTxt_DAYS_{0}" pattern. WithData then asks it for the format that matches
            // daysInClub.
            _textResolver = textResolver.InitFromArt(_tmerContainer, "counterTxt_DAYS_{0}");
        }

        public SlotoClubPassExpiredPopup WithData(int daysInClub, double turnedClubPoints, double turnedCoins)
        {
            // The analytics event is logged when the data is applied, before the player presses
            // collect.
            _analytics.LogEvent(ES.ClubPassExpairedCollectEvent(turnedClubPoints.ToString(), turnedCoins.ToString()));
            _turnedCoins = turnedCoins;
            // The coin text starts at "0" so the count-up begins from zero.
            _coinsAmountTxt.TextLineRenderer.Text = "0";
            _counterTxt.TextLineRenderer.Text = string.Format(_textResolver.Resolve(daysInClub), daysInClub);
            // The check uses an epsilon comparison rather than equality with zero. With
            // turnedCoins 0 no balance work is set up and collect closes at once; with 150 the
            // balance path below runs.
            _isNeedUpdateBalance = Math.Abs(turnedCoins) > double.Epsilon;
            if (_isNeedUpdateBalance)
            {
                // The real balance is set to display plus coins. For example, a display of 1000
                // and 150 coins gives 1150 with a delta of 150, and the handler below later calls
                // DecreaseDelta with the same 150 over the animator's duration.
                _balanceProvider
                    .Balance
                    .SetRealBalanceSilent(_balanceProvider.Balance.DisplayBalance + turnedCoins, turnedCoins);
                BalanceIndicationAnimator.RunUpdateBalance += durationMs => { _balanceUpdater.DecreaseDelta(turnedCoins, durationMs); };
            }

            return this;
        }

        public override void OnShow()
        {
            PassExpired_ShowPopup();
        }

        /// <summary>
        /// The value is cast to long, so fractional coins are dropped: 150.7 counts up to 150. The
        /// Animator is disposed after the interpolation finishes.
        /// </summary>
        private async void ShowTurnedCoinsAnimation()
        {
            using (var animator = new Animator(FramePulse))
            {
                await animator.LinearInterpolationAsync(
                    CoinsAnimationDuration,
                    0L, (long) _turnedCoins, v => { _coinsAmountTxt.TextLineRenderer.Text = v.ToCommaSeparatedString(); });
            }
        }

        public void MoneyAnim()
        {
            _coinsAnimation.PlayCoinsAnimation();
        }

        protected override void OnBackButton()
        {
            CollectAndClose();
        }

        /// <summary>
        /// With a balance change pending, this method does not call CloseWithResult itself; it only
        /// awaits the balance animation.
        /// </summary>
        private async void CollectAndClose()
        {
            if (!_isNeedUpdateBalance)
            {
                CloseWithResult();
                return;
            }

            await BalanceIndicationAnimator.ShowAnim();
        }

        /// <summary>
        /// The base is disposed first, then the coin animation child and the balance animator this
        /// popup created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _coinsAnimation.DisposeIfNotNull();
                BalanceIndicationAnimator.Dispose();
            }
        }
    }
}
