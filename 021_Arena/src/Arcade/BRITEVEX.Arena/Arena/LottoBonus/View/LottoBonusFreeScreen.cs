/*
 * Drives the free lotto bonus scene: it binds named scene nodes to fields, puts multipliers on
 * twenty animated balls and a finish ball, and shows the win either as a popup or as a bottom
 * panel plus a TRS panel. The constructor body already reads _shuffleBtn, so InitializeComponents
 * has to have bound the nodes by the time it runs. SetInitialValues builds the ball list and fills
 * it, SetSelectedValues fills the finish ball, and then ShowFinishPopup or ShowFinishPanels sets
 * the ShowMoneyAnim delegate that MoneyAnim later invokes. The screen hands itself to a
 * BalanceIndicationAnimator and answers its callbacks through the IBalanceIndication members,
 * sharing the _fadeOutDisabled flag and ShowMoneyAnim with that flow. All visual state changes go
 * through the Node-region helpers, each posting one named event to one node's state machine.
 */
using ContentSystem.Scenes;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.TextResources;
using BRITEVEX.Trs.API.Contracts.UI;
using BRITEVEX.Trs.API.Model.Loyalty;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TypeExtensions = Evtero.Ext.TypeExtensions;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    [SceneResource("LottoBonus/scene@.object",
        ScreenConstructor.V3, SceneVersion.LottoBonusTrs)]
    public class LottoBonusFreeScreen : LottoBonusScreenBase, IBalanceIndication
    {
        /// <summary>
        /// This and the two overrides below all return the same _ballFinish node, so base-class
        /// code that targets any of FinishBall, FinishBallTwo or FinishBallThree acts on the single
        /// finish ball of this scene.
        /// </summary>
        public override ControlNode FinishBall
        {
            get { return _ballFinish; }
        }

        public override ControlNode FinishBallTwo
        {
            get { return _ballFinish; }
        }

        public override ControlNode FinishBallThree
        {
            get { return _ballFinish; }
        }

        /// <summary>
        /// A new two-element array is built on every read, with the popup's Share box first and the
        /// result panel's ShareCkx second, so callers get a fresh array each time.
        /// </summary>
        public override CheckBoxNode[] ShareCheckBoxNodes
        {
            get { return new[] {_share, _shareCkx}; }
        }

        /// <summary>
        /// Filled by InitBalls with the twenty ball nodes in order Ball1 to Ball20; it stays null
        /// until SetInitialValues has run, and the protected setter keeps outside callers to
        /// reading it.
        /// </summary>
        public override List<ControlNode> AnimatingBalls { get; protected set; }

        public override ContainerNode CoinsAnimationContainerNode
        {
            get { return _containerAnimation; }
        }

        protected override AbstractNode SphereWidthSceneObject
        {
            get { return _sphereWidth; }
        }

        /// <summary>
        /// Applies per-status visuals to a node; it is used on the TRS panel container, the tooltip
        /// icon and the status text, each time keyed by the user's loyalty status.
        /// </summary>
        private readonly IRewardsCustomizer _rewardsCustomizer;

        /// <summary>
        /// Hands the shared dependencies to the base and keeps the rewards customizer; the balance
        /// indication settings are not passed to the base and go only into the animator created at
        /// the end.
        /// </summary>
        public LottoBonusFreeScreen(
            ContainerNode rootSceneObject,
            INavigationStack navigationStack,
            UIFactory uiFactory,
            Evtero.Content.IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings,
            TouchHook.Factory touchHookFactory,
            IRewardsCustomizer rewardsCustomizer,
            LottoBonusSettings lottoBonusSettings)
            : base(rootSceneObject, navigationStack, uiFactory, contentManager, touchHookFactory, lottoBonusSettings)
        {
            _rewardsCustomizer = rewardsCustomizer;
            // The button disables itself before raising the event, so further taps can't raise it
            // again; nothing in this class sets Disabled back to false.
            _shuffleBtn.Clicked += () =>
            {
                _shuffleBtn.Disabled = true;
                RaiseShuffleButtonClicked();
            };

            // The screen passes itself twice, in the two parameters after
            // BalanceIndicationScreen.LottoBonus, and the animator then calls back into the
            // IBalanceIndication members below; Dispose releases it.
            BalanceIndicationAnimator =
                new BalanceIndicationAnimator(balanceIndicationSettings, BalanceIndicationScreen.LottoBonus, this, this,
                    true, 0.8f);
        }

        /// <summary>
        /// Set only by DisableFadeOut and never cleared in this class; while it is true
        /// FadeOutAction posts no fade-out event.
        /// </summary>
        private bool _fadeOutDisabled;

        /// <summary>
        /// Node references bound by InitializeComponents from scene ids; each stays null until that
        /// lookup runs, and as public fields they can also be read or replaced from outside.
        /// </summary>
        public ControlNode _lottobonus;
        public ControlNode _money;
        public ControlNode _containerAnimation;
        public ControlNode _sound_money;
        public ContainerNode _globeMc;
        public ControlNode _shufflePopup;
        public ControlNode _finishPopup;
        public ContainerNode _panels_container;
        public ControlNode _lottoBanner;
        public ContainerNode _sphereWidth;
        public ControlNode _ball2Animation;
        public ControlNode _ball1Animation;
        public ControlNode _ball4Animation;
        public ControlNode _ball3Animation;
        public ControlNode _ball6Animation;
        public ControlNode _ball5Animation;
        public ControlNode _ball8Animation;
        public ControlNode _ball7Animation;
        public ControlNode _ball10Animation;
        public ControlNode _ball9Animation;
        /// <summary>
        /// Declaration order here has no effect on behaviour, because InitBalls fixes the ball
        /// order by number, Ball1 to Ball20.
        /// </summary>
        public ControlNode _ball19Animation;
        public ControlNode _ball20Animation;
        public ControlNode _ball17Animation;
        public ControlNode _ball18Animation;
        public ControlNode _ball15Animation;
        public ControlNode _ball16Animation;
        public ControlNode _ball13Animation;
        public ControlNode _ball14Animation;
        public ControlNode _ball11Animation;
        public ControlNode _ball12Animation;
        public ControlNode _ballFinish;
        public ControlNode _blackShadow;
        public ControlNode _ballIntroSound;
        public ButtonNode _shuffleBtn;
        public BitmapTextNode _bonusValueTxt;
        public BitmapTextNode _lotoBonusMultiplierTxt;
        public ButtonNode _collectBtn;
        public BitmapTextNode _valueTxt;
        public BitmapTextNode _multiplierTxt;
        public BitmapTextNode _specialBonusTxt;
        public CheckBoxNode _share;
        public ButtonNode _closeFinPop;
        public ControlNode _bottomPanel;
        public ControlNode _trsPanel;
        public BitmapTextNode _titleTxt;
        public MultilineBitmapTextNode _contentTxt;
        public BitmapTextNode _buyTxt;
        public ControlNode _resultPanel;
        public ControlNode _trsPanelContainer;
        /// <summary>
        /// Text-animation children of each ball, all found under the shared BallTextAnimationKey
        /// id, the same key handed to AddToAnimatingBall when a ball is attached.
        /// </summary>
        public ControlNode _ball2AnimationTextAnimation;
        public ControlNode _ball1AnimationTextAnimation;
        public ControlNode _ball4AnimationTextAnimation;
        public ControlNode _ball3AnimationTextAnimation;
        public ControlNode _ball6AnimationTextAnimation;
        public ControlNode _ball5AnimationTextAnimation;
        public ControlNode _ball8AnimationTextAnimation;
        public ControlNode _ball7AnimationTextAnimation;
        public ControlNode _ball10AnimationTextAnimation;
        public ControlNode _ball9AnimationTextAnimation;
        public ControlNode _ball19AnimationTextAnimation;
        public ControlNode _ball20AnimationTextAnimation;
        public ControlNode _ball17AnimationTextAnimation;
        public ControlNode _ball18AnimationTextAnimation;
        public ControlNode _ball15AnimationTextAnimation;
        public ControlNode _ball16AnimationTextAnimation;
        public ControlNode _ball13AnimationTextAnimation;
        public ControlNode _ball14AnimationTextAnimation;
        public ControlNode _ball11AnimationTextAnimation;
        public ControlNode _ball12AnimationTextAnimation;
        public ContainerNode _ballFinishTextAnimation;
        public ControlNode _trsTooltip;
        public CheckBoxNode _shareCkx;
        public ControlNode _slotoClubBoostedIndication;
        public BitmapTextNode _resultPanelSpecialBonusTxt;
        public BitmapTextNode _resultPanelMultiplierTxt;
        public WidgetNode _statusText;
        public BitmapTextNode _resultPanelTrsBonusTxt;
        public BitmapTextNode _resultPanelValueTxt;
        public ButtonNode _resultPanelCollectBtn;
        /// <summary>
        /// Percent texts per loyalty status, a plain set and a Gradient set, all children of
        /// _trsPanelContainer, the container InitTrsPanel passes to InitializeRewardsText with an
        /// empty suffix and with Gradient.
        /// </summary>
        public BitmapTextNode _percentsRoyalDiamondTxt;
        public BitmapTextNode _percentsDiamondTxt;
        public BitmapTextNode _percentsPlatinumTxt;
        public BitmapTextNode _percentsGoldTxt;
        public BitmapTextNode _percentsSilverTxt;
        public BitmapTextNode _percentsBronzeTxt;
        public ControlNode _statusPointer;
        public BitmapTextNode _percentsBlackDiamondTxtGradient;
        public BitmapTextNode _percentsRoyalDiamondTxtGradient;
        public BitmapTextNode _percentsDiamondTxtGradient;
        public BitmapTextNode _percentsPlatinumTxtGradient;
        public BitmapTextNode _percentsGoldTxtGradient;
        public BitmapTextNode _percentsSilverTxtGradient;
        public BitmapTextNode _percentsBronzeTxtGradient;
        public ContainerNode _trsStatus;
        public ControlNode _trsIcon;
        public BitmapTextNode _statusTxt;
        public BitmapTextNode _line1Txt;

        /// <summary>
        /// Starts with an empty handler so OnBackButton can invoke it without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action CloseButtonClicked = () => { };

        /// <summary>
        /// Customizes the container for the user's status first, then writes the percent texts
        /// twice, the two calls differing only in the suffix, and finally moves the status pointer
        /// to its boosted or plain state according to IsTrsBoostEnable from the base.
        /// </summary>
        public override void InitTrsPanel(Dictionary<LoyaltyStatus, double> loyaltyPercents, LoyaltyStatus userLoyaltyStatus)
        {
            _rewardsCustomizer.Customize(_trsPanelContainer, userLoyaltyStatus);

            InitializeRewardsText(_trsPanelContainer, loyaltyPercents, string.Empty);
            InitializeRewardsText(_trsPanelContainer, loyaltyPercents, "Gradient");

            if (IsTrsBoostEnable)
            {
                StatusPointer_StatusBoost();
            }
            else
            {
                StatusPointer_NoStatusBoost();
            }
        }

        /// <summary>
        /// Being async void, this can't be awaited by callers. multipliers must hold at least one
        /// value for Max, which throws on an empty list, and at least one per ball, because index i
        /// runs over all twenty entries of AnimatingBalls.
        /// </summary>
        public async void SetInitialValues(double bonusValue, List<double> multipliers, CancellationToken token)
        {
            InitBalls();

			_bonusValueTxt.TextLineRenderer.Text = Evtero.Ext.TypeExtensions.ToCommaSeparatedString(bonusValue);
            // The headline shows the largest multiplier; for multipliers 2, 5 and 3 the value 5
            // goes into the Upper_X_Exclamation format.
            _lotoBonusMultiplierTxt.TextLineRenderer.Text = string.Format(AppResources.Upper_X_Exclamation,
                                                                    TypeExtensions.ToCommaSeparatedString(multipliers.Max()));
            for (var i = 0; i < AnimatingBalls.Count; i++)
            {
                // Balls are fetched one after another; after each await the token is checked, and
                // on cancellation the method returns with the balls already attached left in
                // place.
                var ball = await GetLottoBall(token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // Ball i, counted from 0, gets multipliers[i], so multipliers[0] lands on Ball1
                // and multipliers[19] on Ball20; its color state depends on where that value ranks
                // among all multipliers.
                var multiplier = multipliers[i];
                ball.Init(GetColorStateByMultiplierOrder(multipliers, multiplier), multiplier);
                AddToAnimatingBall(AnimatingBalls[i], ball, BallTextAnimationKey);
            }
        }

        /// <summary>
        /// Puts the chosen multiplier on the finish ball; selectedIndex must be a valid index into
        /// multipliers, and the color is ranked against the whole list, as it is for the same value
        /// in SetInitialValues.
        /// </summary>
        public async void SetSelectedValues(int selectedIndex, List<double> multipliers, CancellationToken token)
        {
            var ball = await GetLottoBall(token);
            if (token.IsCancellationRequested)
            {
                return;
            }
            // The same token check as in SetInitialValues means a cancelled request leaves the
            // finish ball without a new ball.
            ball.Init(GetColorStateByMultiplierOrder(multipliers, multipliers[selectedIndex]), multipliers[selectedIndex]);

            AddToAnimatingBall(FinishBall, ball, BallTextAnimationKey);
        }

        /// <summary>
        /// Passes the banner's title and content nodes plus two callbacks for the base to choose
        /// between, one that shows the banner element and one that shows it empty.
        /// </summary>
        public void SetPromotion(string promotionTitle, string promotionText)
        {
            SetPromotion(promotionTitle, promotionText, _titleTxt, _contentTxt, LottoBanner_ShowElement,
                LottoBanner_ShowEmpty);
        }

        /// <summary>
        /// Shows the result as a popup. ShowMoneyAnim is pointed at Money_On here, so a later
        /// MoneyAnim call from the balance animator plays the popup's money effect.
        /// </summary>
        public void ShowFinishPopup(LottoBonusWinResultData winResultData)
        {
            _buyTxt.TextLineRenderer.Text = AppResources.Popups_btnName_Collect_FirstLetterUpper;
            ShowMoneyAnim = Money_On;

            // The total is bonus times multiplier: BonusValue 10000 and Multiplier 3 give 30000,
            // followed by the coins word; the two factors are also shown on their own just below.
            _valueTxt.TextLineRenderer.Text = TypeExtensions.ToCommaSeparatedString(winResultData.BonusValue*winResultData.Multiplier) +
                                     " " + AppResources.Coins_firstLetterUpper;
            _specialBonusTxt.TextLineRenderer.Text = TypeExtensions.ToCommaSeparatedString(winResultData.BonusValue);
            _multiplierTxt.TextLineRenderer.Text = TypeExtensions.ToCommaSeparatedString(winResultData.Multiplier);

            // The availability is stored before InitShareCheckBox runs for the popup's Share box,
            // so the box is set up after this result's value is in place.
            IsShareAvailable = winResultData.IsShareAvailable;
            InitShareCheckBox(_share);

            // Handlers are added with += and earlier ones stay, so each call adds one more
            // subscription per button; both buttons report through the same raise method, passing
            // the pressed button.
            _collectBtn.Clicked += () => RaiseWinResultViewCollectButtonClicked(_collectBtn);
            _closeFinPop.Clicked += () => RaiseWinResultViewCollectButtonClicked(_closeFinPop);

            // The popup and the shadow fade in together, only after the texts and handlers above
            // are set.
            FinishPopup_ShowFadeIn();
            BlackShadow_ShowFadeIn();
        }

        /// <summary>
        /// Shows the result as the bottom and TRS panels instead of the popup; ShowMoneyAnim now
        /// points at the result collect button's coin_animation event.
        /// </summary>
        public void ShowFinishPanels(LottoBonusWinResultData winResultData)
        {
            ShowMoneyAnim = ResultPanelCollectBtn_CoinAnimation;

            _resultPanelSpecialBonusTxt.TextLineRenderer.Text =
                Evtero.Ext.TypeExtensions.ToCommaSeparatedString(winResultData.BonusValue);
            _resultPanelMultiplierTxt.TextLineRenderer.Text =
                Evtero.Ext.TypeExtensions.ToCommaSeparatedString(winResultData.Multiplier);
            _resultPanelTrsBonusTxt.TextLineRenderer.Text =
                Evtero.Ext.TypeExtensions.ToCommaSeparatedString(winResultData.TrsBonusValue);
            // This total also adds the TRS bonus: BonusValue 10000, Multiplier 3 and TrsBonusValue
            // 1500 give 31500.
            _resultPanelValueTxt.TextLineRenderer.Text =
                Evtero.Ext.TypeExtensions.ToCommaSeparatedString(winResultData.BonusValue*
                                                                      winResultData.Multiplier +
                                                                      winResultData.TrsBonusValue);

            // The icon and the status text are customized for the same status whose percent is
            // written below.
            _rewardsCustomizer.Customize(_trsIcon, winResultData.UserLoyaltyStatus);

            _rewardsCustomizer.Customize(_statusText, winResultData.UserLoyaltyStatus);

            // The share is stored as a fraction and shown as a percent, so 0.25 becomes 25. The
            // dictionary must contain the user's status or its indexer throws
            // KeyNotFoundException, and string.Format uses the current culture for the number.
            var percentToStr = string.Format("{0}", 100.0*winResultData.LoyaltyPercents[winResultData.UserLoyaltyStatus]);
            _statusTxt.TextLineRenderer.Text = string.Format(AppResources.LottoBonus_ResultPanelTrsTooltipText, percentToStr,
                                                             winResultData.UserLoyaltyStatus.ToStatusName());

            IsShareAvailable = winResultData.IsShareAvailable;
            InitShareCheckBox(_shareCkx);
            ShowBonusBoostedIndication(winResultData.IsBoosted);

            _resultPanelCollectBtn.Clicked += () => RaiseWinResultViewCollectButtonClicked(_resultPanelCollectBtn);
            // Touches on the status text are filtered to TouchEvent before reaching
            // OnTrsBonusBtnClicked; like the button handler above, this one is added again on
            // every call.
            _statusText.TouchEvent +=
                (w, e) => e.FilterEvent<TouchEvent>(OnTrsBonusBtnClicked);

            // The banner is faded out only when the base reports that a promotion was shown; the
            // TRS panel, results panel and shadow are shown in every case.
            if (IsPromotionShowed)
            {
                LottoBanner_ShowFadeOut();
            }
            TrsPanel_ShowTrsPanel();
            BottomPanel_ShowResultsPanel();
            BlackShadow_ShowFadeIn();
        }

        /// <summary>
        /// Only the panel path is undone here; when the result was shown as a popup this method
        /// hides nothing.
        /// </summary>
        public void HideWinResultView(bool resultShowedAsPopup)
        {
            if (!resultShowedAsPopup)
            {
                TrsPanel_HideTrsPanel();
                BottomPanel_HideResultsPanel();
            }
        }

        /// <summary>
        /// Turns off both the screen's own fade-out event and the animator's fade-out time by
        /// setting its duration to zero; this class has no call that turns them back on.
        /// </summary>
        public void DisableFadeOut()
        {
            _fadeOutDisabled = true;
            BalanceIndicationAnimator.Configuration.FadeOutDuration = 0;
        }

        /// <summary>
        /// Runs show, waits on an exclusive touch hook named after this screen, then runs hide;
        /// hide runs only once the hook's task has completed, and not at all if that await throws.
        /// </summary>
        protected async Task WithTouchHook(Action show, Action hide)
        {
            show();
            await TouchHook.Apply(nameof(LottoBonusFreeScreen), TouchHookFactory, ExclusivityState.Exclusive);
            hide();
        }

        /// <summary>
        /// The animator is disposed only on explicit disposal, and before the base releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BalanceIndicationAnimator.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Back navigation is mapped to the close event; its subscribers decide what closing means.
        /// </summary>
        protected override void OnBackButton()
        {
            CloseButtonClicked();
        }

        /// <summary>
        /// Picks the shown or the default state of the boosted indication from the result's
        /// IsBoosted flag.
        /// </summary>
        private void ShowBonusBoostedIndication(bool isBoosted)
        {
            if (isBoosted)
            {
                SlotoClubBoostedIndication_Show();
            }
            else
            {
                SlotoClubBoostedIndication_Default();
            }
        }

        /// <summary>
        /// async void so it can serve as the touch handler; the tooltip stays shown until the touch
        /// hook completes, then WithTouchHook hides it.
        /// </summary>
        private async void OnTrsBonusBtnClicked()
        {
            await WithTouchHook(TrsTooltip_ShowTooltip, TrsTooltip_HideTooltip);
        }

        /// <summary>
        /// Rebuilds the list on every call, ordered by ball number rather than by field order;
        /// SetInitialValues calls it first, so index i always maps to ball i+1.
        /// </summary>
        private void InitBalls()
        {
            AnimatingBalls = new List<ControlNode>
 {{_ball1Animation}, {_ball2Animation}, {_ball3Animation}, {_ball4Animation}, {_ball5Animation}, {_ball6Animation},
  {_ball7Animation}, {_ball8Animation}, {_ball9Animation}, {_ball10Animation}, {_ball11Animation}, {_ball12Animation},
  {_ball13Animation}, {_ball14Animation}, {_ball15Animation}, {_ball16Animation}, {_ball17Animation}, {_ball18Animation},
  {_ball19Animation}, {_ball20Animation}};
        }


        #region IBalanceIndication

        /// <summary>
        /// Called by the balance animator; after DisableFadeOut has run, it does nothing.
        /// </summary>
        public void FadeOutAction()
        {
            if (!_fadeOutDisabled)
            {
                Lottobonus_ShowLottoBonusAppearanceFadeOut();
            }
        }

        /// <summary>
        /// Invokes whichever delegate ShowFinishPopup or ShowFinishPanels stored last.
        /// </summary>
        public void MoneyAnim()
        {
            ShowMoneyAnim();
        }

        /// <summary>
        /// Turns on the money sound node through its on event.
        /// </summary>
        public void PlayCoinsSound()
        {
            Sound_money_On();
        }

        /// <summary>
        /// Disables only the popup's two buttons; the result panel's collect button is not touched.
        /// </summary>
        public void DisableButtons()
        {
            _closeFinPop.Disabled = _collectBtn.Disabled = true;
        }

        public void CloseWithResult()
        {
        }

        /// <summary>
        /// Returns the base class's configuration unchanged.
        /// </summary>
        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            return GetBalanceIndicationConfigurationBase();
        }

        #endregion IBalanceIndication

        #region Node

        /// <summary>
        /// Each helper below posts one event name to one node's state machine; the names must match
        /// the states defined in the scene resource, and nothing here checks that a node knows the
        /// event.
        /// </summary>
        public void Lottobonus_ShowLottoBonusAppearance()
        {
            _lottobonus.PostStateMachineEvent("ShowLottoBonusAppearance");
        }
        /// <summary>
        /// Used by FadeOutAction when fade-out is still enabled.
        /// </summary>
        public void Lottobonus_ShowLottoBonusAppearanceFadeOut()
        {
            _lottobonus.PostStateMachineEvent("ShowLottoBonusAppearance_fadeOut");
        }
        /// <summary>
        /// This and LottoBanner_ShowElement are the two callbacks SetPromotion passes;
        /// LottoBanner_ShowFadeOut is used by ShowFinishPanels.
        /// </summary>
        public void LottoBanner_ShowEmpty()
        {
            _lottoBanner.PostStateMachineEvent("ShowEmpty");
        }
        public void LottoBanner_ShowElement()
        {
            _lottoBanner.PostStateMachineEvent("ShowElement");
        }
        public void LottoBanner_ShowFadeOut()
        {
            _lottoBanner.PostStateMachineEvent("ShowFadeOut");
        }
        /// <summary>
        /// Ball helpers come in groups of three, static, start and empty, for each of the twenty
        /// numbered ball nodes; none of them is called inside this class.
        /// </summary>
        public void Ball2Animation_ShowStatic()
        {
            _ball2Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball2Animation_ShowStart()
        {
            _ball2Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball2Animation_ShowEmpty()
        {
            _ball2Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball1Animation_ShowStatic()
        {
            _ball1Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball1Animation_ShowStart()
        {
            _ball1Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball1Animation_ShowEmpty()
        {
            _ball1Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball4Animation_ShowStatic()
        {
            _ball4Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball4Animation_ShowStart()
        {
            _ball4Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball4Animation_ShowEmpty()
        {
            _ball4Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball3Animation_ShowStatic()
        {
            _ball3Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball3Animation_ShowStart()
        {
            _ball3Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball3Animation_ShowEmpty()
        {
            _ball3Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball6Animation_ShowStatic()
        {
            _ball6Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball6Animation_ShowStart()
        {
            _ball6Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball6Animation_ShowEmpty()
        {
            _ball6Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball5Animation_ShowStatic()
        {
            _ball5Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball5Animation_ShowStart()
        {
            _ball5Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball5Animation_ShowEmpty()
        {
            _ball5Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball8Animation_ShowStatic()
        {
            _ball8Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball8Animation_ShowStart()
        {
            _ball8Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball8Animation_ShowEmpty()
        {
            _ball8Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball7Animation_ShowStatic()
        {
            _ball7Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball7Animation_ShowStart()
        {
            _ball7Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball7Animation_ShowEmpty()
        {
            _ball7Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball10Animation_ShowStatic()
        {
            _ball10Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball10Animation_ShowStart()
        {
            _ball10Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball10Animation_ShowEmpty()
        {
            _ball10Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball9Animation_ShowStatic()
        {
            _ball9Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball9Animation_ShowStart()
        {
            _ball9Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball9Animation_ShowEmpty()
        {
            _ball9Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball19Animation_ShowStatic()
        {
            _ball19Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball19Animation_ShowStart()
        {
            _ball19Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball19Animation_ShowEmpty()
        {
            _ball19Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball20Animation_ShowStatic()
        {
            _ball20Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball20Animation_ShowStart()
        {
            _ball20Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball20Animation_ShowEmpty()
        {
            _ball20Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball17Animation_ShowStatic()
        {
            _ball17Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball17Animation_ShowStart()
        {
            _ball17Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball17Animation_ShowEmpty()
        {
            _ball17Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball18Animation_ShowStatic()
        {
            _ball18Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball18Animation_ShowStart()
        {
            _ball18Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball18Animation_ShowEmpty()
        {
            _ball18Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball15Animation_ShowStatic()
        {
            _ball15Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball15Animation_ShowStart()
        {
            _ball15Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball15Animation_ShowEmpty()
        {
            _ball15Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball16Animation_ShowStatic()
        {
            _ball16Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball16Animation_ShowStart()
        {
            _ball16Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball16Animation_ShowEmpty()
        {
            _ball16Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball13Animation_ShowStatic()
        {
            _ball13Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball13Animation_ShowStart()
        {
            _ball13Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball13Animation_ShowEmpty()
        {
            _ball13Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball14Animation_ShowStatic()
        {
            _ball14Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball14Animation_ShowStart()
        {
            _ball14Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball14Animation_ShowEmpty()
        {
            _ball14Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball11Animation_ShowStatic()
        {
            _ball11Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball11Animation_ShowStart()
        {
            _ball11Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball11Animation_ShowEmpty()
        {
            _ball11Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball12Animation_ShowStatic()
        {
            _ball12Animation.PostStateMachineEvent("ShowStatic");
        }
        public void Ball12Animation_ShowStart()
        {
            _ball12Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball12Animation_ShowEmpty()
        {
            _ball12Animation.PostStateMachineEvent("ShowEmpty");
        }
        /// <summary>
        /// Finish ball states; this node also backs FinishBall, FinishBallTwo and FinishBallThree.
        /// </summary>
        public void BallFinish_Default()
        {
            _ballFinish.PostStateMachineEvent("default");
        }
        public void BallFinish_ShowWin()
        {
            _ballFinish.PostStateMachineEvent("ShowWin");
        }
        public void BallFinish_ShowFinish()
        {
            _ballFinish.PostStateMachineEvent("ShowFinish");
        }
        public void BallFinish_ShowFinishWithPanel()
        {
            _ballFinish.PostStateMachineEvent("ShowFinishWithPanel");
        }
        /// <summary>
        /// BlackShadow_ShowFadeIn is used by both result paths, the popup and the panels.
        /// </summary>
        public void BlackShadow_ShowEmpty()
        {
            _blackShadow.PostStateMachineEvent("ShowEmpty");
        }
        public void BlackShadow_ShowFadeIn()
        {
            _blackShadow.PostStateMachineEvent("ShowFadeIn");
        }
        public void BallIntroSound_ShowDefault()
        {
            _ballIntroSound.PostStateMachineEvent("ShowDefault");
        }
        public void BallIntroSound_PlaySound()
        {
            _ballIntroSound.PostStateMachineEvent("PlaySound");
        }
        /// <summary>
        /// The shuffle popup hosts the shuffle button wired in the constructor and the two texts
        /// SetInitialValues fills.
        /// </summary>
        public void ShufflePopup_ShowElement()
        {
            _shufflePopup.PostStateMachineEvent("ShowElement");
        }
        public void ShufflePopup_HideElement()
        {
            _shufflePopup.PostStateMachineEvent("HideElement");
        }
        /// <summary>
        /// Hover and up events for the shuffle button; the same set repeats below for the collect,
        /// share, close and result collect buttons.
        /// </summary>
        public void ShuffleBtn_NoSoundHover()
        {
            _shuffleBtn.PostStateMachineEvent("noSoundHover");
        }
        public void ShuffleBtn_YesSoundHover()
        {
            _shuffleBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void ShuffleBtn_Up()
        {
            _shuffleBtn.PostStateMachineEvent("up");
        }
        public void FinishPopup_ShowDefault()
        {
            _finishPopup.PostStateMachineEvent("ShowDefault");
        }
        /// <summary>
        /// Fade-in used by ShowFinishPopup together with the shadow.
        /// </summary>
        public void FinishPopup_ShowFadeIn()
        {
            _finishPopup.PostStateMachineEvent("ShowFadeIn");
        }
        public void FinishPopup_ShowFadeOut()
        {
            _finishPopup.PostStateMachineEvent("ShowFadeOut");
        }
        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.PostStateMachineEvent("noSoundHover");
        }
        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void CollectBtn_Up()
        {
            _collectBtn.PostStateMachineEvent("up");
        }
        public void Share_NoSoundHover()
        {
            _share.PostStateMachineEvent("noSoundHover");
        }
        public void Share_YesSoundHover()
        {
            _share.PostStateMachineEvent("yesSoundHover");
        }
        public void Share_Up()
        {
            _share.PostStateMachineEvent("up");
        }
        public void CloseFinPop_NoSoundHover()
        {
            _closeFinPop.PostStateMachineEvent("noSoundHover");
        }
        public void CloseFinPop_YesSoundHover()
        {
            _closeFinPop.PostStateMachineEvent("yesSoundHover");
        }
        public void CloseFinPop_Up()
        {
            _closeFinPop.PostStateMachineEvent("up");
        }
        /// <summary>
        /// A second up state that only the close button has.
        /// </summary>
        public void CloseFinPop_Up2()
        {
            _closeFinPop.PostStateMachineEvent("up2");
        }
        public void BottomPanel_Default()
        {
            _bottomPanel.PostStateMachineEvent("default");
        }
        /// <summary>
        /// Show and hide are paired by ShowFinishPanels and HideWinResultView.
        /// </summary>
        public void BottomPanel_ShowResultsPanel()
        {
            _bottomPanel.PostStateMachineEvent("ShowResultsPanel");
        }
        public void BottomPanel_HideResultsPanel()
        {
            _bottomPanel.PostStateMachineEvent("HideResultsPanel");
        }
        public void TrsTooltip_Default()
        {
            _trsTooltip.PostStateMachineEvent("default");
        }
        /// <summary>
        /// Show and hide are passed to WithTouchHook by OnTrsBonusBtnClicked.
        /// </summary>
        public void TrsTooltip_ShowTooltip()
        {
            _trsTooltip.PostStateMachineEvent("ShowTooltip");
        }
        public void TrsTooltip_HideTooltip()
        {
            _trsTooltip.PostStateMachineEvent("HideTooltip");
        }
        /// <summary>
        /// One event per loyalty status, seven in all, for the tooltip icon.
        /// </summary>
        public void TrsIcon_ShowBronze()
        {
            _trsIcon.PostStateMachineEvent("ShowBronze");
        }
        public void TrsIcon_ShowSilver()
        {
            _trsIcon.PostStateMachineEvent("ShowSilver");
        }
        public void TrsIcon_ShowGold()
        {
            _trsIcon.PostStateMachineEvent("ShowGold");
        }
        public void TrsIcon_ShowPlatinum()
        {
            _trsIcon.PostStateMachineEvent("ShowPlatinum");
        }
        public void TrsIcon_ShowDiamond()
        {
            _trsIcon.PostStateMachineEvent("ShowDiamond");
        }
        public void TrsIcon_ShowRoyalDiamond()
        {
            _trsIcon.PostStateMachineEvent("ShowRoyalDiamond");
        }
        public void TrsIcon_ShowBlackDiamond()
        {
            _trsIcon.PostStateMachineEvent("ShowBlackDiamond");
        }
        public void ShareCkx_NoSoundHover()
        {
            _shareCkx.PostStateMachineEvent("noSoundHover");
        }
        public void ShareCkx_YesSoundHover()
        {
            _shareCkx.PostStateMachineEvent("yesSoundHover");
        }
        public void ShareCkx_Up()
        {
            _shareCkx.PostStateMachineEvent("up");
        }
        /// <summary>
        /// The pair ShowBonusBoostedIndication chooses between.
        /// </summary>
        public void SlotoClubBoostedIndication_Default()
        {
            _slotoClubBoostedIndication.PostStateMachineEvent("default");
        }
        public void SlotoClubBoostedIndication_Show()
        {
            _slotoClubBoostedIndication.PostStateMachineEvent("Show");
        }
        /// <summary>
        /// PlatinumMockup is an extra state next to the seven status states of the status text.
        /// </summary>
        public void StatusText_PlatinumMockup()
        {
            _statusText.PostStateMachineEvent("PlatinumMockup");
        }
        public void StatusText_ShowRoyalDiamond()
        {
            _statusText.PostStateMachineEvent("ShowRoyalDiamond");
        }
        public void StatusText_ShowDiamond()
        {
            _statusText.PostStateMachineEvent("ShowDiamond");
        }
        public void StatusText_ShowPlatinum()
        {
            _statusText.PostStateMachineEvent("ShowPlatinum");
        }
        public void StatusText_ShowGold()
        {
            _statusText.PostStateMachineEvent("ShowGold");
        }
        public void StatusText_ShowSilver()
        {
            _statusText.PostStateMachineEvent("ShowSilver");
        }
        public void StatusText_ShowBronze()
        {
            _statusText.PostStateMachineEvent("ShowBronze");
        }
        public void StatusText_ShowBlackDiamond()
        {
            _statusText.PostStateMachineEvent("ShowBlackDiamond");
        }
        public void ResultPanelCollectBtn_NoSoundHover()
        {
            _resultPanelCollectBtn.PostStateMachineEvent("noSoundHover");
        }
        public void ResultPanelCollectBtn_YesSoundHover()
        {
            _resultPanelCollectBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void ResultPanelCollectBtn_Up()
        {
            _resultPanelCollectBtn.PostStateMachineEvent("up");
        }
        /// <summary>
        /// Stored as ShowMoneyAnim by ShowFinishPanels.
        /// </summary>
        public void ResultPanelCollectBtn_CoinAnimation()
        {
            _resultPanelCollectBtn.PostStateMachineEvent("coin_animation");
        }
        public void TrsPanel_Default()
        {
            _trsPanel.PostStateMachineEvent("default");
        }
        /// <summary>
        /// Shown by ShowFinishPanels and hidden by HideWinResultView on the panel path.
        /// </summary>
        public void TrsPanel_ShowTrsPanel()
        {
            _trsPanel.PostStateMachineEvent("ShowTrsPanel");
        }
        public void TrsPanel_HideTrsPanel()
        {
            _trsPanel.PostStateMachineEvent("HideTrsPanel");
        }
        public void TrsPanelContainer_ShowBlackDiamond()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowBlackDiamond");
        }
        public void TrsPanelContainer_ShowRoyalDiamond()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowRoyalDiamond");
        }
        public void TrsPanelContainer_ShowDiamond()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowDiamond");
        }
        public void TrsPanelContainer_ShowPlatinum()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowPlatinum");
        }
        public void TrsPanelContainer_ShowGold()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowGold");
        }
        public void TrsPanelContainer_ShowSilver()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowSilver");
        }
        public void TrsPanelContainer_ShowBronze()
        {
            _trsPanelContainer.PostStateMachineEvent("ShowBronze");
        }
        /// <summary>
        /// Chosen by InitTrsPanel from IsTrsBoostEnable.
        /// </summary>
        public void StatusPointer_NoStatusBoost()
        {
            _statusPointer.PostStateMachineEvent("noStatusBoost");
        }
        public void StatusPointer_StatusBoost()
        {
            _statusPointer.PostStateMachineEvent("statusBoost");
        }
        public void Money_Off()
        {
            _money.PostStateMachineEvent("off");
        }
        /// <summary>
        /// Stored as ShowMoneyAnim by ShowFinishPopup.
        /// </summary>
        public void Money_On()
        {
            _money.PostStateMachineEvent("on");
        }
        public void Sound_money_Off()
        {
            _sound_money.PostStateMachineEvent("off");
        }
        /// <summary>
        /// Posted by PlayCoinsSound.
        /// </summary>
        public void Sound_money_On()
        {
            _sound_money.PostStateMachineEvent("on");
        }
        #endregion Node

        /// <summary>
        /// Binds fields by walking the scene tree from the root down; each lookup reads a parent
        /// found earlier, so moving a line above its parent's lookup would search a null field. The
        /// base InitializeComponents runs only after all of this class's fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _lottobonus = _sceneObject.FindById<ControlNode>("lottobonus");
            _money = _sceneObject.FindById<ControlNode>("money");
            _containerAnimation = _sceneObject.FindById<ControlNode>("containerAnimation");
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");
            // _globeMc, _shufflePopup, _finishPopup and _panels_container are searched under
            // _lottobonus, so it must be found first.
            _globeMc = _lottobonus.FindById<ContainerNode>("globeMc");
            _shufflePopup = _lottobonus.FindById<ControlNode>("ShufflePopup");
            _finishPopup = _lottobonus.FindById<ControlNode>("FinishPopup");
            _panels_container = _lottobonus.FindById<ContainerNode>("panels_container");
            // The banner, sphere, all ball nodes, the shadow and the intro sound live under
            // _globeMc.
            _lottoBanner = _globeMc.FindById<ControlNode>("LottoBanner");
            _sphereWidth = _globeMc.FindById<ContainerNode>("SphereWidth");
            _ball2Animation = _globeMc.FindById<ControlNode>("Ball2Animation");
            _ball1Animation = _globeMc.FindById<ControlNode>("Ball1Animation");
            _ball4Animation = _globeMc.FindById<ControlNode>("Ball4Animation");
            _ball3Animation = _globeMc.FindById<ControlNode>("Ball3Animation");
            _ball6Animation = _globeMc.FindById<ControlNode>("Ball6Animation");
            _ball5Animation = _globeMc.FindById<ControlNode>("Ball5Animation");
            _ball8Animation = _globeMc.FindById<ControlNode>("Ball8Animation");
            _ball7Animation = _globeMc.FindById<ControlNode>("Ball7Animation");
            _ball10Animation = _globeMc.FindById<ControlNode>("Ball10Animation");
            _ball9Animation = _globeMc.FindById<ControlNode>("Ball9Animation");
            _ball19Animation = _globeMc.FindById<ControlNode>("Ball19Animation");
            _ball20Animation = _globeMc.FindById<ControlNode>("Ball20Animation");
            _ball17Animation = _globeMc.FindById<ControlNode>("Ball17Animation");
            _ball18Animation = _globeMc.FindById<ControlNode>("Ball18Animation");
            _ball15Animation = _globeMc.FindById<ControlNode>("Ball15Animation");
            _ball16Animation = _globeMc.FindById<ControlNode>("Ball16Animation");
            _ball13Animation = _globeMc.FindById<ControlNode>("Ball13Animation");
            _ball14Animation = _globeMc.FindById<ControlNode>("Ball14Animation");
            _ball11Animation = _globeMc.FindById<ControlNode>("Ball11Animation");
            _ball12Animation = _globeMc.FindById<ControlNode>("Ball12Animation");
            _ballFinish = _globeMc.FindById<ControlNode>("BallFinish");
            _blackShadow = _globeMc.FindById<ControlNode>("BlackShadow");
            _ballIntroSound = _globeMc.FindById<ControlNode>("BallIntroSound");
            _shuffleBtn = _shufflePopup.FindById<ButtonNode>("ShuffleBtn");
            _bonusValueTxt = _shufflePopup.FindById<BitmapTextNode>("BonusValueTxt");
            _lotoBonusMultiplierTxt = _shufflePopup.FindById<BitmapTextNode>("lotoBonusMultiplierTxt");
            _collectBtn = _finishPopup.FindById<ButtonNode>("CollectBtn");
            _valueTxt = _finishPopup.FindById<BitmapTextNode>("ValueTxt");
            _multiplierTxt = _finishPopup.FindById<BitmapTextNode>("MultiplierTxt");
            _specialBonusTxt = _finishPopup.FindById<BitmapTextNode>("SpecialBonusTxt");
            _share = _finishPopup.FindById<CheckBoxNode>("Share");
            _closeFinPop = _finishPopup.FindById<ButtonNode>("CloseFinPop");
            _bottomPanel = _panels_container.FindById<ControlNode>("BottomPanel");
            _trsPanel = _panels_container.FindById<ControlNode>("TrsPanel");
            _titleTxt = _lottoBanner.FindById<BitmapTextNode>("TitleTxt");
            _contentTxt = _lottoBanner.FindById<MultilineBitmapTextNode>("ContentTxt");
            // BuyTxt sits inside the collect button; ShowFinishPopup sets its text.
            _buyTxt = _collectBtn.FindById<BitmapTextNode>("BuyTxt");
            _resultPanel = _bottomPanel.FindById<ControlNode>("ResultPanel");
            _trsPanelContainer = _trsPanel.FindById<ControlNode>("TrsPanelContainer");
            // The ball text children share one id, BallTextAnimationKey, and are searched per ball
            // parent, so the same id resolves to a different node for each ball.
            _ball2AnimationTextAnimation = _ball2Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball1AnimationTextAnimation = _ball1Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball4AnimationTextAnimation = _ball4Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball3AnimationTextAnimation = _ball3Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball6AnimationTextAnimation = _ball6Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball5AnimationTextAnimation = _ball5Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball8AnimationTextAnimation = _ball8Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball7AnimationTextAnimation = _ball7Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball10AnimationTextAnimation = _ball10Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball9AnimationTextAnimation = _ball9Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball19AnimationTextAnimation = _ball19Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball20AnimationTextAnimation = _ball20Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball17AnimationTextAnimation = _ball17Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball18AnimationTextAnimation = _ball18Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball15AnimationTextAnimation = _ball15Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball16AnimationTextAnimation = _ball16Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball13AnimationTextAnimation = _ball13Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball14AnimationTextAnimation = _ball14Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball11AnimationTextAnimation = _ball11Animation.FindById<ControlNode>(BallTextAnimationKey);
            _ball12AnimationTextAnimation = _ball12Animation.FindById<ControlNode>(BallTextAnimationKey);
            // The finish ball's text child is looked up as a ContainerNode, unlike the ControlNode
            // children of the numbered balls.
            _ballFinishTextAnimation = _ballFinish.FindById<ContainerNode>(BallTextAnimationKey);
            _trsTooltip = _resultPanel.FindById<ControlNode>("TrsTooltip");
            _shareCkx = _resultPanel.FindById<CheckBoxNode>("ShareCkx");
            _slotoClubBoostedIndication = _resultPanel.FindById<ControlNode>("SlotoClubBoostedIndication");
            _resultPanelSpecialBonusTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelSpecialBonusTxt");
            _resultPanelMultiplierTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelMultiplierTxt");
            _statusText = _resultPanel.FindById<WidgetNode>("StatusText");
            _resultPanelTrsBonusTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelTrsBonusTxt");
            _resultPanelValueTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelValueTxt");
            _resultPanelCollectBtn = _resultPanel.FindById<ButtonNode>("ResultPanelCollectBtn");
            // Percent texts are searched under _trsPanelContainer, which itself comes from
            // _trsPanel.
            _percentsRoyalDiamondTxt = _trsPanelContainer.FindById<BitmapTextNode>("PercentsRoyalDiamondTxt");
            _percentsDiamondTxt = _trsPanelContainer.FindById<BitmapTextNode>("PercentsDiamondTxt");
            _percentsPlatinumTxt = _trsPanelContainer.FindById<BitmapTextNode>("PercentsPlatinumTxt");
            _percentsGoldTxt = _trsPanelContainer.FindById<BitmapTextNode>("PercentsGoldTxt");
            _percentsSilverTxt = _trsPanelContainer.FindById<BitmapTextNode>("PercentsSilverTxt");
            _percentsBronzeTxt = _trsPanelContainer.FindById<BitmapTextNode>("PercentsBronzeTxt");
            _statusPointer = _trsPanelContainer.FindById<ControlNode>("StatusPointer");
            _percentsBlackDiamondTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsBlackDiamondTxtGradient");
            _percentsRoyalDiamondTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsRoyalDiamondTxtGradient");
            _percentsDiamondTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsDiamondTxtGradient");
            _percentsPlatinumTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsPlatinumTxtGradient");
            _percentsGoldTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsGoldTxtGradient");
            _percentsSilverTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsSilverTxtGradient");
            _percentsBronzeTxtGradient = _trsPanelContainer.FindById<BitmapTextNode>("PercentsBronzeTxtGradient");
            // Tooltip chain: _trsStatus under the tooltip, then _trsIcon and _statusTxt under it,
            // then _line1Txt inside the icon.
            _trsStatus = _trsTooltip.FindById<ContainerNode>("TrsStatus");
            _trsIcon = _trsStatus.FindById<ControlNode>("TrsIcon");
            _statusTxt = _trsStatus.FindById<BitmapTextNode>("StatusTxt");
            _line1Txt = _trsIcon.FindById<BitmapTextNode>("Line1Txt");
            base.InitializeComponents();
        }
    }
}
