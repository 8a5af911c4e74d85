/*
 * Popup shown when a club pass expires; it reports the days spent in the club, the club points
 * turned in and the coins they became, then credits those coins. The caller constructs it and
 * calls WithData, which fills the texts and, for a non-zero amount, credits the balance and hooks
 * the balance animation. On show the popup enters its ShowPopup state. When the scene later raises
 * start_count_coins, the coin text counts up from 0. Collecting, by button or back key, either
 * closes the popup at once or hands over to BalanceIndicationAnimator, which works with this popup
 * through IBalanceIndication.
 */
using System;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Panels;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.SlotoClub.UI
{
    [SceneResource("SlotoClub/Popups/sceneEnterSecondPassPopup@.object")]
    public class SlotoClubPassExpairedPopup : PopupV3<SlotoClubPopupResult>, IBalanceIndication
    {
        #region constants

        /// <summary>
        /// Length of the coin count-up, passed to the animator as its duration.
        /// </summary>
        private const int CoinsAnimationDuration = 2500;

        #endregion

        #region Closures

        /// <summary>
        /// Runs the balance indication for this popup; the popup is passed to it for two of its
        /// parameters, and WithData subscribes to its RunUpdateBalance event.
        /// </summary>
        public readonly BalanceIndicationAnimator BalanceIndicationAnimator;

        #endregion

        #region fields

        private readonly SlotoClubCoinsAnimation _coinsAnimation;

        private readonly BalanceUpdater _balance;

        private readonly GameSession _gameSession;

        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Set by WithData when the coin amount is non-zero; it decides whether collecting closes
        /// the popup directly or goes through the balance animation.
        /// </summary>
        private bool _isNeedUpdateBalance;

        /// <summary>
        /// Target value of the coin count-up; it stays 0 until WithData sets it.
        /// </summary>
        private double _turnedCoins;

        #endregion

        #region compose nodes

        public ControlNode _passExpired;
        public ButtonNode _collectAndPlayBtn;
        public ControlNode _smallPassSwitch;
        public ContainerNode _tmerContainer;
        public BitmapTextNode _clubPointsAmountTxt;
        public BitmapTextNode _coinsAmountTxt;
        public ControlNode _timeToCollectSound;
        public BitmapTextNode _counterTxt;


        #endregion

        #region .ctor

        /// <summary>
        /// The constructor body uses _collectAndPlayBtn and _passExpired, which are assigned only
        /// in InitializeComponents, so those nodes are already resolved when this body runs. The
        /// coins animation is created through the UI factory and attached as a child of the popup.
        /// </summary>
        public SlotoClubPassExpairedPopup(ContainerNode node, IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings, BalanceUpdater balance, GameSession gameSession, UIFactory uiFactory,
            RenvatraAnalytics analytics)
            : base(node, contentManager)
        {
            _gameSession = gameSession;
            _balance = balance;
            _analytics = analytics;
            _collectAndPlayBtn.Clicked += CollectAndClose;

            BalanceIndicationAnimator = new BalanceIndicationAnimator(
                balanceIndicationSettings, BalanceIndicationScreen.SlotoClubPassExpired, this, this);

            // The count-up starts when the pass-expired node raises start_count_coins, not
            // directly when the popup is shown.
            _passExpired.EventFilters.Add(new EventFilterByEventName("start_count_coins", () =>
            {
                ShowTurnedCoinsAnimation();
            }));

            _coinsAnimation = uiFactory.CreateAndInitialize<SlotoClubCoinsAnimation>();
            AddChild(_coinsAnimation);
        }

        /// <summary>
        /// Logs the collect analytics event, shows 0 coins until the count-up runs, and fills the
        /// days and club point texts. Any amount whose absolute value exceeds double.Epsilon counts
        /// as a balance change. The real balance is then set silently to the displayed balance plus
        /// the coins. When the animator raises RunUpdateBalance, DecreaseDelta receives the same
        /// amount along with the animator's duration. Example: a display balance of 10,000 and
        /// turnedCoins of 500 set the real balance to 10,500. Returns the popup so the call can be
        /// chained.
        /// </summary>
        public SlotoClubPassExpairedPopup WithData(int daysInClub, double turnedClubPoints, double turnedCoins)
        {
            _analytics.LogEvent(ES.ClubPassExpairedCollectEvent(turnedClubPoints.ToString(), turnedCoins.ToString()));
            _turnedCoins = turnedCoins;
            _coinsAmountTxt.TextLineRenderer.Text = string.Format(AppResources.SlotoClubTurnedCoins, 0);
            _counterTxt.TextLineRenderer.Text = string.Format(AppResources.SlotoClub_daysInClub, daysInClub);
            _clubPointsAmountTxt.TextLineRenderer.Text = string.Format(AppResources.SlotoClubTurnedClubPoints, turnedClubPoints.ToCommaSeparatedString());
            _isNeedUpdateBalance = Math.Abs(turnedCoins) > double.Epsilon;

            if (_isNeedUpdateBalance)
            {
                _gameSession.Balance.SetRealBalanceSilent(_gameSession.Balance.DisplayBalance + turnedCoins,
                    turnedCoins);

                BalanceIndicationAnimator.RunUpdateBalance += (duration =>
                {
                    _balance.DecreaseDelta(turnedCoins, duration);
                });
            }

            return this;
        }

        public override void OnShow()
        {
            PassExpired_ShowPopup();
        }


        /// <summary>
        /// Interpolates linearly from 0 to the coin amount cast to long, so any fraction is dropped
        /// (1234.7 ends at 1,234), and rewrites the coin text with each value. The animator is
        /// driven by FramePulse and is disposed when the await finishes.
        /// </summary>
        private async void ShowTurnedCoinsAnimation()
        {
            using (var animator = new Evtero.Ext.Utils.Animator(FramePulse))
            {
                await animator.LinearInterpolationAsync(CoinsAnimationDuration, 0, (long)_turnedCoins, v =>
                {
                    _coinsAmountTxt.TextLineRenderer.Text = string.Format(AppResources.SlotoClubTurnedCoins, v.ToCommaSeparatedString());
                });
            }
        }

        #endregion

        #region animations

        public void MoneyAnim()
        {
            _coinsAnimation.PlayCoinsAnimation();
        }

        #endregion

        #region animations

        /// <summary>
        /// The back key collects in the same way as the button.
        /// </summary>
        protected override void OnBackButton()
        {
            CollectAndClose();
        }

        /// <summary>
        /// With no coins to add, the popup closes immediately with CloseAndCollectAndContinuePlay.
        /// Otherwise this method only awaits the balance animation, because the popup closes solely
        /// through CloseWithResult.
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
        /// Base disposal runs first; the child coin animation and the animator are disposed only
        /// when disposing is true.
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

        public void CloseWithResult()
        {
            DoClose(SlotoClubPopupResult.CloseAndCollectAndContinuePlay);
        }

        #endregion

        #region balance indicamator

        /// <summary>
        /// IBalanceIndication member; it disables the collect button.
        /// </summary>
        public void DisableButtons()
        {
            _collectAndPlayBtn.Disabled = true;
        }

        public void FadeOutAction()
        {
        }


        /// <summary>
        /// Returns a new default configuration on every call.
        /// </summary>
        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            return new BalanceIndicationConfiguration();
        }


        public void PlayCoinsSound()
        {
        }

        #endregion
        #region commutation methods (generated)

        public void PassExpired_Default()
        {
            _passExpired.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void PassExpired_ShowPopup()
        {
            _passExpired.StateMachine.SendEvent(new ParamEvent<string>("ShowPopup"));
        }

        public void CollectAndPlayBtn_Up()
        {
            _collectAndPlayBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void SmallPassSwitch_Default()
        {
            _smallPassSwitch.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void SmallPassSwitch_Inactive()
        {
            _smallPassSwitch.StateMachine.SendEvent(new ParamEvent<string>("inactive"));
        }

        public void TimeToCollectSound_Stop()
        {
            _timeToCollectSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TimeToCollectSound_Play()
        {
            _timeToCollectSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }
        #endregion

        #region composite initialize (generated)

        /// <summary>
        /// All nodes are found under PassExpired, and CounterTxt is found under TmerContainer, so
        /// each container is resolved before its children. The base implementation runs after every
        /// field is set.
        /// </summary>
        protected override void InitializeComponents()
        {

            _passExpired = _sceneObject.FindById<ControlNode>("PassExpired");
            _collectAndPlayBtn = _passExpired.FindById<ButtonNode>("CollectAndPlayBtn");
            _smallPassSwitch = _passExpired.FindById<ControlNode>("SmallPassSwitch");
            _tmerContainer = _passExpired.FindById<ContainerNode>("TmerContainer");
            _clubPointsAmountTxt = _passExpired.FindById<BitmapTextNode>("ClubPointsAmountTxt");
            _coinsAmountTxt = _passExpired.FindById<BitmapTextNode>("CoinsAmountTxt");
            _timeToCollectSound = _passExpired.FindById<ControlNode>("TimeToCollectSound");
            _counterTxt = _tmerContainer.FindById<BitmapTextNode>("CounterTxt");


            base.InitializeComponents();
        }
        #endregion
    }
}
