/*
 * Runs the premium lotto bonus screen. InitializeComponents first binds every scene node by id.
 * Init, or InitRestore on a restore, then fills twenty ball slots with the old multipliers. When
 * the first slot's glow animation ends, or when FinishAnimations is called, the screen switches to
 * eleven slots carrying the new multipliers. After that the buy button can turn into a shuffle
 * button, one to three finish balls can be placed, and the win is shown either as a popup or as
 * result panels with loyalty details. The methods share AnimatingBalls, _balls, _newMultipliers,
 * _indexesConverter and _introScreenType, so the init calls must run before the shuffle, finish
 * and reset calls that read them.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Events.Filters;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Renderers;
using Evtero.Fsm;
using Evtero.Actions;
using SYDENOR.Common;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Payments.API;
using BRITEVEX.TextResources;
using BRITEVEX.Trs.API.Contracts.UI;
using BRITEVEX.Trs.API.Model.Loyalty;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    /// <summary>
    /// The scene is built from the named version-5 resource, with the root scene object handed to
    /// the constructor. Most visual changes are made by posting named events to the state machines
    /// of the bound nodes, not by editing node properties directly.
    /// </summary>
    [SceneResource("LottoBonus/LottoBonusPremium/scene@.object", ScreenConstructor.TakeRootSceneObject, SceneVersion.Version5)]
    public class LottoBonusPremiumScreen : LottoBonusScreenBase, IBalanceIndication
    {
        #region Variables
        /// <summary>
        /// State id looked up on _ball1Animation's state machine. When that state's enter action
        /// finishes, the screen switches from the old balls to the new ones.
        /// </summary>
        private const string GlowKey = "glow";
        /// <summary>
        /// Event name sent to each slot in the current AnimatingBalls list to blank it.
        /// </summary>
        private const string ShowEmptyKey = "ShowEmpty";
        /// <summary>
        /// Event name sent to each of the eleven new slots before its ball is re-initialised with a
        /// new multiplier.
        /// </summary>
        private const string ShowStaticKey = "ShowStatic";
        /// <summary>
        /// Fade level shared by the balance indication animator, as its start fade, and by the
        /// FadeNode built in the constructor.
        /// </summary>
        private const float FadeValue = 0.8f;
        /// <summary>
        /// Draw order given to the FadeNode.
        /// </summary>
        private const int FadeDrawOrder = 1000;
        /// <summary>
        /// Maps a ball position to its colour. Only positions 0 to 9 are listed. GetColorByPosition
        /// returns Lava for any position outside 0 to 9, such as 10 or -1. The table mirrors around
        /// its middle: 0 and 9 are White, and 1 and 8 are PaleGreen.
        /// </summary>
        private static readonly Dictionary<int, LottoBonusBall.Colors> ColorsByPositionMap = new Dictionary<int, LottoBonusBall.Colors>
        {
            {0, LottoBonusBall.Colors.White},
            {1, LottoBonusBall.Colors.PaleGreen},
            {2, LottoBonusBall.Colors.Green},
            {3, LottoBonusBall.Colors.Green},
            {4, LottoBonusBall.Colors.BlueViolet},
            {5, LottoBonusBall.Colors.BlueViolet},
            {6, LottoBonusBall.Colors.Purple},
            {7, LottoBonusBall.Colors.Purple},
            {8, LottoBonusBall.Colors.PaleGreen},
            {9, LottoBonusBall.Colors.White},
        };
        /// <summary>
        /// Ball widgets in the order they were created. Init adds one per old slot (twenty) and
        /// InitRestore one per new slot (eleven). InitNewBalls and InitFinishBall index it through
        /// _indexesConverter, so the converted index must stay below its count.
        /// </summary>
        private readonly List<LottoBonusBall> _balls;
        /// <summary>
        /// Private cancellation source, cancelled only by FinishAnimations and never re-created.
        /// Once it is cancelled, the deferred glow callback skips its slot switch because
        /// FinishAnimations has already done it.
        /// </summary>
        private readonly CancellationTokenSource _cancellationToken;
        /// <summary>
        /// Full-screen fade node at FadeValue opacity. It is created with the screen and disposed
        /// in Dispose.
        /// </summary>
        private readonly FadeNode _fadeSceneObject;
        /// <summary>
        /// Restyles the loyalty-dependent nodes (TRS panel container, TRS icon, status text) for
        /// the user's loyalty status.
        /// </summary>
        private readonly IRewardsCustomizer _rewardsCustomizer;
        /// <summary>
        /// Converts a slot or finish index into a position used both as an index into _balls and as
        /// a key for ColorsByPositionMap. It is set by Init or InitRestore before anything reads
        /// it.
        /// </summary>
        private LottoBonusPremiumIndexesConverter _indexesConverter;
        /// <summary>
        /// New multipliers, indexed by slot number in InitNewBalls and by finish index in
        /// InitFinishBall. They need at least eleven entries for the new-ball pass.
        /// </summary>
        private List<double> _newMultipliers;
        /// <summary>
        /// Set by PrepareShuffle. While true, a buy button click disables the button and raises the
        /// shuffle event instead of BuyButtonClicked.
        /// </summary>
        private bool _isShuffle;
        /// <summary>
        /// Intro layout chosen in InitIntroScreen. IntroShuffleState, IntroRestartState and
        /// RestartLottoBonusLogo all branch on it, so it must be set before Shuffle, Reset or
        /// ResetLottoBonusBanner run.
        /// </summary>
        private IntroScreenTypes _introScreenType;
        #endregion

        #region SceneObjects
        /// <summary>
        /// The fields in this region are assigned in InitializeComponents by looking up scene ids
        /// under their parent nodes. Until that runs, they hold no nodes.
        /// </summary>
        public ControlNode _lottobonus;
        public ControlNode _money;
        public ControlNode _containerAnimation;
        public ControlNode _sound_money;
        public ContainerNode _panels_container;
        public ContainerNode _transitionGoldenMultiplier;
        public ContainerNode _transitionMultiplier;
        public ContainerNode _tooltipContainer;
        public ContainerNode _extraBenefitsBox;
        public ControlNode _sound;
        public ControlNode _globeMc;
        public ButtonNode _buyBtn;
        public ControlNode _logo_lotto_bonus;
        public ControlNode _logo_lotto_bonus_v2;
        public ControlNode _manual;
        public ControlNode _manualV2;
        public ControlNode _manualV3;
        public ButtonNode _closeBtn;
        public ControlNode _finishPopup;
        public ControlNode _trsPanel;
        public ControlNode _bottomPanel;
        public BitmapTextNode _multiplierNum;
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
        public ControlNode _ballFinishTwo;
        public ControlNode _ballFinishThree;
        public ControlNode _lottoBanner;
        public ControlNode _blackShadow;
        public ControlNode _ballIntroSound;
        public BitmapTextNode _buyTxt;
        public ControlNode _popup;
        public BitmapTextNode _transitionMultipliermultiplier;
        public BitmapTextNode _logo_lotto_bonusmultiplier;
        /// <summary>
        /// Every node with id "multiplier" under _manual. InitLogo writes the same text into each
        /// of them.
        /// </summary>
        public IReadOnlyCollection<BitmapTextNode> _manualmultiplier;
        public ControlNode _trsPanelContainer;
        public ControlNode _resultPanel;
        public ContainerNode _textAnimation3;
        public MultilineBitmapTextNode _lineTxt1;
        public BitmapTextNode _titleTxt;
        public ButtonNode _collectBtn;
        public BitmapTextNode _valueTxt;
        public BitmapTextNode _multiplierTxt;
        public BitmapTextNode _specialBonusTxt;
        public CheckBoxNode _share;
        public ButtonNode _closeFinPop;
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
        /// <summary>
        /// Text-animation children of the finish balls. The one-ball finish has one, the two-ball
        /// finish has two and the three-ball finish has three; the third is _textAnimation3.
        /// InitFinishBalls fills them by key.
        /// </summary>
        public ContainerNode _ballFinishTextAnimation;
        public ContainerNode _ballFinishTwoTextAnimation;
        public ContainerNode _ballFinishThreeTextAnimation;
        public ContainerNode _ballFinishTwoTextAnimation2;
        public ContainerNode _ballFinishThreeTextAnimation2;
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
        public ControlNode _trsTooltip;
        public CheckBoxNode _shareCkx;
        public WidgetNode _statusText;
        public ControlNode _slotoClubBoostedIndication;
        public BitmapTextNode _resultPanelSpecialBonusTxt;
        public BitmapTextNode _resultPanelMultiplierTxt;
        public BitmapTextNode _resultPanelTrsBonusTxt;
        public BitmapTextNode _resultPanelValueTxt;
        public ButtonNode _resultPanelCollectBtn;
        public BitmapTextNode _collectBtnBuyTxt;
        public ContainerNode _trsStatus;
        public ControlNode _trsIcon;
        public BitmapTextNode _statusTxt;
        public BitmapTextNode _line1Txt;
        #endregion

        #region Publics
        /// <summary>
        /// Each event starts with an empty handler, so Invoke can be called even when no one has
        /// subscribed.
        /// </summary>
        public event Action BuyButtonClicked = () => { };

        public event Action CloseButtonClicked = () => { };

        public event Action LottoBonusShown = () => { };
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the shared dependencies to the base screen. It builds the balance indication
        /// animator with fading on from FadeValue, passing this screen twice, and it creates the
        /// ball list, the private cancellation source and the fade node.
        /// </summary>
        public LottoBonusPremiumScreen(ContainerNode rootSceneObject, INavigationStack navigationStack, UIFactory uiFactory, TouchHook.Factory touchHookFactory, IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings, IRewardsCustomizer rewardsCustomizer, LottoBonusSettings lottoBonusSettings)
            : base(rootSceneObject, navigationStack, uiFactory, contentManager, touchHookFactory, lottoBonusSettings)
        {
            _rewardsCustomizer = rewardsCustomizer;
            BalanceIndicationAnimator = new BalanceIndicationAnimator(balanceIndicationSettings, BalanceIndicationScreen.LottoBonus, this, this, fadeEnabled: true, startFade: FadeValue);
            // Initial capacity of twenty matches the twenty ball slot nodes.
            _balls = new List<LottoBonusBall>(20);
            _cancellationToken = new CancellationTokenSource();
            // The fade node is tied to the scene's game object and drawn at FadeDrawOrder.
            _fadeSceneObject = new FadeNode(_sceneObject.Game, FadeValue) { DrawOrder = FadeDrawOrder };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Current list of ball slot nodes. InitOldAnimatingBalls replaces it with the twenty old
        /// slots and InitNewAnimatingBalls with the first eleven, so every loop over it works on
        /// whichever list was set last.
        /// </summary>
        public override List<ControlNode> AnimatingBalls { get; protected set; }

        public override ControlNode FinishBall { get { return _ballFinish; } }

        public override ControlNode FinishBallTwo { get { return _ballFinishTwo; } }

        public override ControlNode FinishBallThree { get { return _ballFinishThree; } }

        /// <summary>
        /// A new array is built on each read. It holds the popup share checkbox and the
        /// result-panel share checkbox.
        /// </summary>
        public override CheckBoxNode[] ShareCheckBoxNodes => new[] { _share, _shareCkx };

        public override ContainerNode CoinsAnimationContainerNode => _containerAnimation;

        public ContainerNode ExtraBenefitsContainer => _extraBenefitsBox;

        protected override AbstractNode SphereWidthSceneObject => _sphereWidth;
        #endregion

        #region Publics
        /// <summary>
        /// Normal start of the screen. It sets up the intro, logo texts and buy button, binds the
        /// twenty old slots and fills each with a ball showing oldMultipliers[i]. oldMultipliers
        /// needs at least twenty entries. The switch to the new balls is wired last, onto the first
        /// slot's glow state. If the token is cancelled while a ball is awaited, the method returns
        /// before that hook is registered.
        /// </summary>
        public async Task Init(List<double> oldMultipliers, List<double> newMultipliers, double cost, double multiplier, double goldenMultiplier,
            LottoBonusPremiumIndexesConverter indexesConverter, CancellationToken token, IntroScreenTypes introScreenType)
        {
            InitIntroScreen(introScreenType);
            _indexesConverter = indexesConverter;
            _newMultipliers = newMultipliers;
            InitLogo(multiplier, goldenMultiplier);
            InitBuyCollectButton(cost);
            InitOldAnimatingBalls();
            // The close button forwards to CloseButtonClicked, the same path the back button
            // takes.
            _closeBtn.Clicked += () => CloseButtonClicked.Invoke();
            // Turns the scene's "LottoBonusShowing" event on the root lotto bonus node into the
            // LottoBonusShown event.
            _lottobonus.EventFilters.Add(new EventFilterByEventName("LottoBonusShowing", () => LottoBonusShown.Invoke()));
            for (int i = 0; i < AnimatingBalls.Count; i++)
            {
                // Balls are awaited one at a time, so _balls gets them in slot order. _balls[i]
                // then belongs to AnimatingBalls[i].
                var ball = await GetLottoBall(token);
                // Checked after every await. A cancelled token leaves _balls partly filled and
                // skips the glow hook below.
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // The slot index doubles as the index into oldMultipliers. The colour state comes
                // from the ball's value within the whole old list, not from its position.
                var multiplierOfBall = oldMultipliers[i];
                ball.Init(GetColorStateByMultiplierOrder(oldMultipliers, multiplierOfBall), multiplierOfBall);
                // Puts the ball into the slot's text-animation child, named by
                // BallTextAnimationKey.
                AddToAnimatingBall(AnimatingBalls[i], ball, BallTextAnimationKey);
                _balls.Add(ball);
            }
            // Only the first slot's glow state is watched. Its enter action finishing is the cue
            // for every slot to switch.
            var glowState = _ball1Animation.StateMachine.FindStateById<AbstractState>(GlowKey);
            glowState.EnterAction.Done += () =>
            {
                // The switch is posted through the game's context instead of running inside the
                // Done callback.
                ContextMarshaller.MarshalAsync(_sceneObject.Game, () =>
                {
                    // Skips the switch if FinishAnimations has already cancelled the source,
                    // because FinishAnimations runs the same two steps itself.
                    if (!_cancellationToken.IsCancellationRequested)
                    {
                        // InitNewAnimatingBalls must come first, so that InitNewBalls iterates the
                        // eleven new slots rather than the twenty old ones.
                        InitNewAnimatingBalls();
                        InitNewBalls();
                    }
                });
            };
        }

        /// <summary>
        /// Restore path that skips the old-ball intro. The twenty old slots are emptied, the globe,
        /// manual, banner and logo are restarted, and the screen narrows to eleven slots. Eleven
        /// balls are created and given the new multipliers, and the buy button is left in shuffle
        /// mode. Unlike Init, it does not wire the close button, the LottoBonusShown filter or the
        /// glow hook.
        /// </summary>
        public async Task InitRestore(List<double> newMultipliers, double multiplier, double goldenMultiplier, LottoBonusPremiumIndexesConverter indexesConverter,
            IntroScreenTypes introScreenType, CancellationToken token)
        {
            InitIntroScreen(introScreenType);
            _indexesConverter = indexesConverter;
            _newMultipliers = newMultipliers;
            InitLogo(multiplier, goldenMultiplier);
            // The twenty-slot list is set here only so that ShowEmptyOldBalls can blank all twenty
            // before the list is narrowed.
            InitOldAnimatingBalls();
            ShowEmptyOldBalls();
            Reset();
            ResetLottoBonusBanner();
            InitNewAnimatingBalls();
            // AnimatingBalls already holds the eleven new slots here, so _balls gets eleven
            // entries and converted indexes must stay below eleven.
            foreach (var animatingBall in AnimatingBalls)
            {
                var ball = await GetLottoBall(token);
                AddToAnimatingBall(animatingBall, ball, BallTextAnimationKey);
                _balls.Add(ball);
            }
            // Called without a cost, so the price text is formatted from 0. PrepareShuffle then
            // replaces that text with the shuffle label.
            InitBuyCollectButton();
            InitNewBalls();
            PrepareShuffle();
        }

        /// <summary>
        /// The banner's title and first line nodes, plus its show-element and show-empty state
        /// methods, are handed to the base class to apply the promotion under the today-only header
        /// text.
        /// </summary>
        public void SetPromotion(string promotionText)
        {
            base.SetPromotion(AppResources.Panels_Top_TodayOnly, promotionText, _titleTxt, _lineTxt1, LottoBanner_ShowElement, LottoBanner_ShowEmpty);
        }

        /// <summary>
        /// Places the finish balls by count. One index goes to _ballFinish. Two or three indexes
        /// share _ballFinishTwo or _ballFinishThree, each under its own text-animation key. Any
        /// other count, including zero, places nothing. Because it is async void, callers cannot
        /// await it.
        /// </summary>
        public async void InitFinishBalls(List<int> indexes, CancellationToken token)
        {
            if (indexes.Count == 1)
            {
                await InitFinishBall(indexes[0], _ballFinish, BallTextAnimationKey, token);
            }
            else if (indexes.Count == 2)
            {
                await InitFinishBall(indexes[0], _ballFinishTwo, BallTextAnimationKey, token);
                // Checked between awaits so that a cancelled token stops the remaining finish
                // balls from being added.
                if (token.IsCancellationRequested)
                {
                    return;
                }
                await InitFinishBall(indexes[1], _ballFinishTwo, BallTextAnimation2Key, token);
            }
            else if (indexes.Count == 3)
            {
                // Order matters: indexes[0], [1] and [2] go to the first, second and third
                // text-animation children of the three-ball finish.
                await InitFinishBall(indexes[0], _ballFinishThree, BallTextAnimationKey, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                await InitFinishBall(indexes[1], _ballFinishThree, BallTextAnimation2Key, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                await InitFinishBall(indexes[2], _ballFinishThree, BallTextAnimation3Key, token);
            }
        }

        /// <summary>
        /// Skips straight to the new-ball layout. Cancelling first stops a later glow callback from
        /// repeating the switch. ShowEmptyOldBalls blanks whichever slot list is current before the
        /// list narrows to eleven and the balls get the new multipliers.
        /// </summary>
        public void FinishAnimations()
        {
            _cancellationToken.Cancel();
            ShowEmptyOldBalls();
            InitNewAnimatingBalls();
            InitNewBalls();
        }

        /// <summary>
        /// Turns the buy button into a shuffle button. The close button is hidden both through its
        /// state machine and through Hidden, so it can no longer be pressed during the shuffle
        /// phase.
        /// </summary>
        public void PrepareShuffle()
        {
            _isShuffle = true;
            _buyTxt.TextLineRenderer.Text = AppResources.LottoBonus_btnName_Shuffle;
            CloseBtn_Hide();
            _closeBtn.Hidden = true;
            BuyBtn_ShowShuffle();
        }

        /// <summary>
        /// Moves the active intro manual into its shuffle state and disables the buy button, so a
        /// second click cannot start another shuffle.
        /// </summary>
        public void Shuffle()
        {
            IntroShuffleState();
            BuyBtn_DownShuffle();
            _buyBtn.Disabled = true;
        }

        /// <summary>
        /// Fills the win popup. The coins line uses the multiplied bonus, and the other two texts
        /// show the bonus and the multiplier. The super-ball variant changes the popup and
        /// close-button states. ShowMoneyAnim is pointed at the money node's "on" event for
        /// MoneyAnim to use later. The click handlers are added each time this runs.
        /// </summary>
        public void ShowFinishPopup(LottoBonusWinResultData winResultData, bool isSuperBall)
        {
            // The multiplied value is formatted with separators and put into the localized coins
            // template.
            _valueTxt.TextLineRenderer.Text = string.Format(AppResources.LottoBonus_line_Coins, winResultData.MultipliedBonusValue.ToCommaSeparatedStringWithFractional());
            _specialBonusTxt.TextLineRenderer.Text = winResultData.BonusValue.ToCommaSeparatedStringWithFractional();
            _multiplierTxt.TextLineRenderer.Text = winResultData.Multiplier.ToCommaSeparatedStringWithFractional();
            IsShareAvailable = winResultData.IsShareAvailable;
            InitShareCheckBox(_share);
            if (isSuperBall)
            {
                Popup_XBall();
                CloseFinPop_Up2();
            }
            _collectBtnBuyTxt.TextLineRenderer.Text = AppResources.Popups_btnName_Collect_FirstLetterUpper;
            ShowMoneyAnim = Money_On;
            _collectBtn.Clicked += () => RaiseWinResultViewCollectButtonClicked(_collectBtn);
            _closeFinPop.Clicked += () => RaiseWinResultViewCloseButtonClicked(_closeFinPop);
            FinishPopup_ShowFadeIn();
            BlackShadow_ShowFadeIn();
            Logo_lotto_bonus_Darken();
        }

        /// <summary>
        /// Panel alternative to the popup. It fills the result panel with the bonus, the
        /// multiplier, the TRS bonus and their total, styles the loyalty nodes for the user's
        /// status, and sets the coin animation on the panel's collect button as the money
        /// animation.
        /// </summary>
        public void ShowFinishPanels(LottoBonusWinResultData winResultData)
        {

            _resultPanelSpecialBonusTxt.TextLineRenderer.Text = winResultData.BonusValue.ToCommaSeparatedStringWithFractional();
            _resultPanelMultiplierTxt.TextLineRenderer.Text = winResultData.Multiplier.ToCommaSeparatedStringWithFractional();
            _resultPanelTrsBonusTxt.TextLineRenderer.Text = winResultData.TrsBonusValue.ToCommaSeparatedStringWithFractional();
            // The total adds the TRS bonus to the multiplied bonus, so 5000 and 500 show as 5500
            // once formatted.
            _resultPanelValueTxt.TextLineRenderer.Text = (winResultData.MultipliedBonusValue + winResultData.TrsBonusValue).ToCommaSeparatedStringWithFractional();
            ShowMoneyAnim = ResultPanelCollectBtn_CoinAnimation;
            // The icon and the status widget are both restyled for the same loyalty status.
            _rewardsCustomizer.Customize(_trsIcon, winResultData.UserLoyaltyStatus);
            _rewardsCustomizer.Customize(_statusText, winResultData.UserLoyaltyStatus);
            // LoyaltyPercents holds fractions, so 0.25 becomes "25". The dictionary indexer throws
            // if the user's status has no entry. Interpolating a double uses the current culture's
            // number format.
            var percent = $"{100 * winResultData.LoyaltyPercents[winResultData.UserLoyaltyStatus]}";
            _statusTxt.TextLineRenderer.Text = string.Format(AppResources.LottoBonus_ResultPanelTrsTooltipText, percent, winResultData.UserLoyaltyStatus.ToStatusName());
            IsShareAvailable = winResultData.IsShareAvailable;
            InitShareCheckBox(_shareCkx);
            ShowBonusBoostedIndication(winResultData.IsBoosted);
            _resultPanelCollectBtn.Clicked += () => RaiseWinResultViewCollectButtonClicked(_resultPanelCollectBtn);
            // Touch events on the status widget go through DelegateHelper.FilterEvent for
            // TouchEvent, which routes them to OnTrsBonusBtnClicked.
            _statusText.TouchEvent += (w, e) => DelegateHelper.FilterEvent<TouchEvent>(e, OnTrsBonusBtnClicked);
            // The banner fades out only if a promotion was shown on it.
            if (IsPromotionShowed)
            {
                LottoBanner_ShowFadeOut();
            }
            TrsPanel_ShowTrsPanel();
            BottomPanel_ShowResultsPanel();
            BlackShadow_ShowFadeIn();
            Logo_lotto_bonus_Darken();
        }

        /// <summary>
        /// Styles the TRS panel container for the user's status. It then fills the percent texts
        /// twice: once for the plain nodes and once for the nodes whose ids end in "Gradient". The
        /// status pointer is set according to IsTrsBoostEnable.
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
        /// Only the panel presentation is hidden here. When the result was shown as a popup, this
        /// method does nothing.
        /// </summary>
        public void HideWinResultView(bool resultShowedAsPopup)
        {
            if (!resultShowedAsPopup)
            {
                TrsPanel_HideTrsPanel();
                BottomPanel_HideResultsPanel();
            }
        }

        public void Hide()
        {
            Visible = false;
        }

        /// <summary>
        /// Restarts the globe and the manual that matches _introScreenType. With an intro type
        /// outside the three handled cases, only the globe restarts.
        /// </summary>
        public void Reset()
        {
            GlobeMc_Restart();
            IntroRestartState();
        }

        /// <summary>
        /// Restarts the root lotto bonus node and whichever logo variant belongs to the current
        /// intro type.
        /// </summary>
        public void ResetLottoBonusBanner()
        {
            Lottobonus_RestartScreen();
            RestartLottoBonusLogo();
        }
        #endregion

        #region Protected
        /// <summary>
        /// Shows something, waits until the touch hook task completes with click exclusivity, then
        /// hides it. The tooltip therefore stays up until the touch hook task finishes.
        /// </summary>
        protected async Task WithTouchHook(Action show, Action hide)
        {
            show.Invoke();
            await TouchHook.Apply("LottoBonusPremiumScreen", TouchHookFactory, ExclusivityState.Click);
            hide.Invoke();
        }

        /// <summary>
        /// The back button takes the same path as the close button.
        /// </summary>
        protected override void OnBackButton()
        {
            CloseButtonClicked.Invoke();
        }

        /// <summary>
        /// The animator and the fade node are disposed only on an explicit dispose. The base
        /// dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BalanceIndicationAnimator.Dispose();
                _fadeSceneObject.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Privates
        /// <summary>
        /// The twenty old slots in numeric order. Position i here is paired with oldMultipliers[i]
        /// and with _balls[i] in Init.
        /// </summary>
        private void InitOldAnimatingBalls()
        {
            AnimatingBalls = new List<ControlNode>
            {
                _ball1Animation,
                _ball2Animation,
                _ball3Animation,
                _ball4Animation,
                _ball5Animation,
                _ball6Animation,
                _ball7Animation,
                _ball8Animation,
                _ball9Animation,
                _ball10Animation,
                _ball11Animation,
                _ball12Animation,
                _ball13Animation,
                _ball14Animation,
                _ball15Animation,
                _ball16Animation,
                _ball17Animation,
                _ball18Animation,
                _ball19Animation,
                _ball20Animation
            };
        }

        /// <summary>
        /// One event instance is reused for every slot. It blanks whichever list AnimatingBalls
        /// currently holds, twenty or eleven slots.
        /// </summary>
        private void ShowEmptyOldBalls()
        {
            var showEmptyEvent = new ParamEvent<string>(ShowEmptyKey);
            foreach (var animatingBall in AnimatingBalls)
            {
                animatingBall.StateMachine.SendEvent(showEmptyEvent);
            }
        }

        /// <summary>
        /// The new layout keeps the first eleven slots. Slots 12 to 20 drop out of AnimatingBalls
        /// but keep their state.
        /// </summary>
        private void InitNewAnimatingBalls()
        {
            AnimatingBalls = new List<ControlNode>
            {
                _ball1Animation,
                _ball2Animation,
                _ball3Animation,
                _ball4Animation,
                _ball5Animation,
                _ball6Animation,
                _ball7Animation,
                _ball8Animation,
                _ball9Animation,
                _ball10Animation,
                _ball11Animation
            };
        }

        /// <summary>
        /// Slot i is set to its static state, but the ball that gets updated is _balls[converted
        /// i]. That ball's colour comes from the converted position and its value from
        /// _newMultipliers[i]. For example, if slot 0 converts to 5, _balls[5] turns BlueViolet
        /// with the first new multiplier.
        /// </summary>
        private void InitNewBalls()
        {
            var showStaticKeyEvent = new ParamEvent<string>(ShowStaticKey);
            for (var i = 0; i < AnimatingBalls.Count; i++)
            {
                AnimatingBalls[i].StateMachine.SendEvent(showStaticKeyEvent);
                var index = _indexesConverter.Convert(i);
                _balls[index].Init(GetColorByPosition(index), _newMultipliers[i]);
            }
        }

        /// <summary>
        /// Entering the button's "_down" and "_up" states posts the matching down and up events.
        /// The price text takes the formatted cost plus the currency sign and code from
        /// AppCurrencyProvider. Clicks go to BuyBtnOnClicked, which decides between buying and
        /// shuffling.
        /// </summary>
        private void InitBuyCollectButton(double cost = 0.0d)
        {
            _buyBtn.StateMachine.FindStateById<AbstractState>("_down").Entered += BuyBtn_Down;
            _buyBtn.StateMachine.FindStateById<AbstractState>("_up").Entered += BuyBtn_Up;
            var value = AppResources.Popups_line_ForCostUpperCaseWithoutSpace;
            _buyTxt.TextLineRenderer.Text = string.Format(value, cost.ToCommaSeparatedStringWithFractional(), AppCurrencyProvider.CurrencyAsSign, AppCurrencyProvider.CurrencyAsCode);
            _buyBtn.Clicked += BuyBtnOnClicked;
        }

        /// <summary>
        /// Writes the multiplier into the transition text, the logo text and every manual text.
        /// Each reads as "X" (a lower-case "x" on the logo), then the number with thousands
        /// separators, then "!".
        /// </summary>
        private void InitLogo(double multiplier, double goldenMultiplier)
        {
            _transitionMultipliermultiplier.TextLineRenderer.Text = $"X{multiplier.ToCommaSeparatedString()}!";
            _logo_lotto_bonusmultiplier.TextLineRenderer.Text = $"x{multiplier.ToCommaSeparatedString()}!";
            foreach (var bitmapTextNode in _manualmultiplier)
            {
                bitmapTextNode.TextLineRenderer.Text = $"X{multiplier.ToCommaSeparatedString()}!";
            }
        }
        /// <summary>
        /// Any position outside the map falls back to Lava. For example, 4 gives BlueViolet and 12
        /// gives Lava.
        /// </summary>
        private static LottoBonusBall.Colors GetColorByPosition(int position)
        {
            LottoBonusBall.Colors color;
            return !ColorsByPositionMap.TryGetValue(position, out color) ? LottoBonusBall.Colors.Lava : color;
        }

        /// <summary>
        /// In shuffle mode the button is disabled before the shuffle event is raised, so repeated
        /// taps raise it once. In buy mode the button stays enabled.
        /// </summary>
        private void BuyBtnOnClicked()
        {
            if (_isShuffle)
            {
                _buyBtn.Disabled = true;
                RaiseShuffleButtonClicked();
            }
            else
            {
                BuyButtonClicked.Invoke();
            }
        }

        /// <summary>
        /// Shows the manual for the chosen ball count and hides the other variants. Each case also
        /// posts its own event to the root lotto bonus node. Both logo variants are set to
        /// end_empty whatever the type, and an unhandled type changes only the logos.
        /// </summary>
        private void InitIntroScreen(IntroScreenTypes introScreenType)
        {
            _introScreenType = introScreenType;
            switch (_introScreenType)
            {
                case IntroScreenTypes.OneBallIntro:
                    ManualV2_EndEmpty();
                    ManualV3_EndEmpty();
                    Lottobonus_ShowLottoBonusAppearance();
                    break;
                case IntroScreenTypes.TwoBallsIntro:
                    ManualV2_TwoBalls();
                    Manual_EndEmpty();
                    ManualV3_EndEmpty();
                    Lottobonus_FadeOutLottoBonusTransition();
                    break;
                case IntroScreenTypes.ThreeBallsIntro:
                    ManualV3_ThreeBalls();
                    Manual_EndEmpty();
                    ManualV2_EndEmpty();
                    Lottobonus_FadeOutLottoBonusTransitionThreeBalls();
                    break;
            }
            Logo_lotto_bonus_v2_EndEmpty();
            Logo_lotto_bonus_EndEmpty();
        }

        /// <summary>
        /// Sends the shuffle event to the manual that belongs to the current intro type. For two or
        /// three balls, the other manuals are set to end_empty again.
        /// </summary>
        private void IntroShuffleState()
        {
            switch (_introScreenType)
            {
                case IntroScreenTypes.OneBallIntro:
                    Manual_DownShuffle();
                    break;
                case IntroScreenTypes.TwoBallsIntro:
                    ManualV2_DownShuffle();
                    ManualV3_EndEmpty();
                    Manual_EndEmpty();
                    break;
                case IntroScreenTypes.ThreeBallsIntro:
                    ManualV3_DownShuffle();
                    ManualV2_EndEmpty();
                    Manual_EndEmpty();
                    break;
            }
        }

        /// <summary>
        /// Restarts only the manual that belongs to the current intro type.
        /// </summary>
        private void IntroRestartState()
        {
            switch (_introScreenType)
            {
                case IntroScreenTypes.OneBallIntro:
                    Manual_Restart();
                    break;
                case IntroScreenTypes.TwoBallsIntro:
                    ManualV2_Restart();
                    break;
                case IntroScreenTypes.ThreeBallsIntro:
                    ManualV3_Restart();
                    break;
            }
        }

        /// <summary>
        /// The one-ball intro uses the first logo. The two- and three-ball intros share
        /// logo_lotto_bonus_v2.
        /// </summary>
        private void RestartLottoBonusLogo()
        {
            switch (_introScreenType)
            {
                case IntroScreenTypes.OneBallIntro:
                    Logo_lotto_bonus_Restart();
                    break;
                case IntroScreenTypes.TwoBallsIntro:
                case IntroScreenTypes.ThreeBallsIntro:
                    Logo_lotto_bonus_v2_Restart();
                    break;
            }
        }

        /// <summary>
        /// Converts the finish index only to choose the colour. The multiplier is still read from
        /// _newMultipliers at the unconverted index. The new ball goes into the container child
        /// named by containerName, and nothing is added if the token was cancelled during the
        /// await.
        /// </summary>
        private async Task InitFinishBall(int index, ContainerNode container, string containerName, CancellationToken token)
        {
            var ball = await GetLottoBall(token);
            if (token.IsCancellationRequested)
            {
                return;
            }
            var actualIndex = _indexesConverter.Convert(index);
            ball.Init(GetColorByPosition(actualIndex), _newMultipliers[index]);
            AddToAnimatingBall(container, ball, containerName);
        }

        /// <summary>
        /// Either shows the boosted indication or returns it to its default state, so a previous
        /// result does not leave it visible.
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
        /// Shows the TRS tooltip and hides it again once the touch hook task completes.
        /// </summary>
        private async void OnTrsBonusBtnClicked()
        {
            await WithTouchHook(TrsTooltip_ShowTooltip, TrsTooltip_HideTooltip);
        }
        #endregion

        #region States
        /// <summary>
        /// Posts the fade-out event to the root lotto bonus node's state machine.
        /// </summary>
        public void FadeOutAction()
        {
            Lottobonus_ShowLottoBonusAppearanceFadeOut();
        }

        /// <summary>
        /// Runs whatever money animation ShowFinishPopup or ShowFinishPanels set most recently.
        /// </summary>
        public void MoneyAnim()
        {
            ShowMoneyAnim();
        }

        public void PlayCoinsSound()
        {
            Sound_money_On();
        }

        /// <summary>
        /// Disables both popup buttons in one chained assignment.
        /// </summary>
        public void DisableButtons()
        {
            _closeFinPop.Disabled = _collectBtn.Disabled = true;
        }

        /// <summary>
        /// Closes the screen and returns Unit.Nothing as the result.
        /// </summary>
        public void CloseWithResult()
        {
            DoClose(Unit.Nothing);
        }
        #endregion

        #region IBalanceIndication
        /// <summary>
        /// Returns the configuration built by the base class.
        /// </summary>
        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            return GetBalanceIndicationConfigurationBase();
        }
        #endregion

        #region GeneratedCode
        /// <summary>
        /// Each method below posts one named event to one node's state machine. The event names
        /// must match state-machine events defined in the scene resource, so they keep the scene's
        /// spelling exactly.
        /// </summary>
        public void Lottobonus_FadeOutLottoBonusTransition()
        {
            _lottobonus.PostStateMachineEvent("fadeOutLottoBonusTransition");
        }
        public void Lottobonus_FadeOutLottoBonusTransitionThreeBalls()
        {
            _lottobonus.PostStateMachineEvent("fadeOutLottoBonusTransitionThreeBalls");
        }
        public void Lottobonus_ShowLottoBonusAppearance()
        {
            _lottobonus.PostStateMachineEvent("ShowLottoBonusAppearance");
        }
        public void Lottobonus_RestartScreen()
        {
            _lottobonus.PostStateMachineEvent("restartScreen");
        }
        public void Lottobonus_ShowLottoBonusAppearanceFadeOut()
        {
            _lottobonus.PostStateMachineEvent("ShowLottoBonusAppearance_fadeOut");
        }
        public void TrsPanel_Default()
        {
            _trsPanel.PostStateMachineEvent("default");
        }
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
        public void StatusPointer_NoStatusBoost()
        {
            _statusPointer.PostStateMachineEvent("noStatusBoost");
        }
        public void StatusPointer_StatusBoost()
        {
            _statusPointer.PostStateMachineEvent("statusBoost");
        }
        public void BottomPanel_Default()
        {
            _bottomPanel.PostStateMachineEvent("default");
        }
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
        public void TrsTooltip_ShowTooltip()
        {
            _trsTooltip.PostStateMachineEvent("ShowTooltip");
        }
        public void TrsTooltip_HideTooltip()
        {
            _trsTooltip.PostStateMachineEvent("HideTooltip");
        }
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
        public void SlotoClubBoostedIndication_Default()
        {
            _slotoClubBoostedIndication.PostStateMachineEvent("default");
        }
        public void SlotoClubBoostedIndication_Show()
        {
            _slotoClubBoostedIndication.PostStateMachineEvent("Show");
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
        public void ResultPanelCollectBtn_CoinAnimation()
        {
            _resultPanelCollectBtn.PostStateMachineEvent("coin_animation");
        }
        public void Sound_BgSoundOn()
        {
            _sound.PostStateMachineEvent("bgSoundOn");
        }
        public void Sound_BgSoundOff()
        {
            _sound.PostStateMachineEvent("bgSoundOff");
        }
        public void GlobeMc_Default()
        {
            _globeMc.PostStateMachineEvent("default");
        }
        public void GlobeMc_Anim()
        {
            _globeMc.PostStateMachineEvent("Anim");
        }
        public void GlobeMc_Restart()
        {
            _globeMc.PostStateMachineEvent("restart");
        }
        public void Ball2Animation_Default()
        {
            _ball2Animation.PostStateMachineEvent("default");
        }
        public void Ball2Animation_Glow()
        {
            _ball2Animation.PostStateMachineEvent("glow");
        }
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
        public void Ball1Animation_Default()
        {
            _ball1Animation.PostStateMachineEvent("default");
        }
        public void Ball1Animation_Glow()
        {
            _ball1Animation.PostStateMachineEvent("glow");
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
        public void Ball4Animation_Default()
        {
            _ball4Animation.PostStateMachineEvent("default");
        }
        public void Ball4Animation_Glow()
        {
            _ball4Animation.PostStateMachineEvent("glow");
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
        public void Ball3Animation_Default()
        {
            _ball3Animation.PostStateMachineEvent("default");
        }
        public void Ball3Animation_Glow()
        {
            _ball3Animation.PostStateMachineEvent("glow");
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
        public void Ball6Animation_Default()
        {
            _ball6Animation.PostStateMachineEvent("default");
        }
        public void Ball6Animation_Glow()
        {
            _ball6Animation.PostStateMachineEvent("glow");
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
        public void Ball5Animation_Default()
        {
            _ball5Animation.PostStateMachineEvent("default");
        }
        public void Ball5Animation_Glow()
        {
            _ball5Animation.PostStateMachineEvent("glow");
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
        public void Ball8Animation_Default()
        {
            _ball8Animation.PostStateMachineEvent("default");
        }
        public void Ball8Animation_Glow()
        {
            _ball8Animation.PostStateMachineEvent("glow");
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
        public void Ball7Animation_Default()
        {
            _ball7Animation.PostStateMachineEvent("default");
        }
        public void Ball7Animation_Glow()
        {
            _ball7Animation.PostStateMachineEvent("glow");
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
        public void Ball10Animation_Default()
        {
            _ball10Animation.PostStateMachineEvent("default");
        }
        public void Ball10Animation_Glow()
        {
            _ball10Animation.PostStateMachineEvent("glow");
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
        public void Ball9Animation_Default()
        {
            _ball9Animation.PostStateMachineEvent("default");
        }
        public void Ball9Animation_Glow()
        {
            _ball9Animation.PostStateMachineEvent("glow");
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
        public void Ball19Animation_Default()
        {
            _ball19Animation.PostStateMachineEvent("default");
        }
        public void Ball19Animation_Glow()
        {
            _ball19Animation.PostStateMachineEvent("glow");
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
        public void Ball20Animation_Default()
        {
            _ball20Animation.PostStateMachineEvent("default");
        }
        public void Ball20Animation_Glow()
        {
            _ball20Animation.PostStateMachineEvent("glow");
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
        public void Ball17Animation_Default()
        {
            _ball17Animation.PostStateMachineEvent("default");
        }
        public void Ball17Animation_Glow()
        {
            _ball17Animation.PostStateMachineEvent("glow");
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
        public void Ball18Animation_Default()
        {
            _ball18Animation.PostStateMachineEvent("default");
        }
        public void Ball18Animation_Glow()
        {
            _ball18Animation.PostStateMachineEvent("glow");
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
        public void Ball15Animation_Default()
        {
            _ball15Animation.PostStateMachineEvent("default");
        }
        public void Ball15Animation_Glow()
        {
            _ball15Animation.PostStateMachineEvent("glow");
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
        public void Ball16Animation_Default()
        {
            _ball16Animation.PostStateMachineEvent("default");
        }
        public void Ball16Animation_Glow()
        {
            _ball16Animation.PostStateMachineEvent("glow");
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
        public void Ball13Animation_Default()
        {
            _ball13Animation.PostStateMachineEvent("default");
        }
        public void Ball13Animation_Glow()
        {
            _ball13Animation.PostStateMachineEvent("glow");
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
        public void Ball14Animation_Default()
        {
            _ball14Animation.PostStateMachineEvent("default");
        }
        public void Ball14Animation_Glow()
        {
            _ball14Animation.PostStateMachineEvent("glow");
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
        public void Ball11Animation_Default()
        {
            _ball11Animation.PostStateMachineEvent("default");
        }
        public void Ball11Animation_Glow()
        {
            _ball11Animation.PostStateMachineEvent("glow");
        }
        public void Ball11Animation_ShowStatic()
        {
            _ball11Animation.PostStateMachineEvent("ShowStatic");
        }
        /// <summary>
        /// The eleventh slot is the one slot in this group with an extra "init" event.
        /// </summary>
        public void Ball11Animation_Init()
        {
            _ball11Animation.PostStateMachineEvent("init");
        }
        public void Ball11Animation_ShowStart()
        {
            _ball11Animation.PostStateMachineEvent("ShowStart");
        }
        public void Ball11Animation_ShowEmpty()
        {
            _ball11Animation.PostStateMachineEvent("ShowEmpty");
        }
        public void Ball12Animation_Default()
        {
            _ball12Animation.PostStateMachineEvent("default");
        }
        public void Ball12Animation_Glow()
        {
            _ball12Animation.PostStateMachineEvent("glow");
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
        public void BallFinish_Empty()
        {
            _ballFinish.PostStateMachineEvent("empty");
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
        public void BallFinishTwo_Empty()
        {
            _ballFinishTwo.PostStateMachineEvent("empty");
        }
        public void BallFinishTwo_ShowWin()
        {
            _ballFinishTwo.PostStateMachineEvent("ShowWin");
        }
        public void BallFinishTwo_ShowFinish()
        {
            _ballFinishTwo.PostStateMachineEvent("ShowFinish");
        }
        public void BallFinishTwo_ShowFinishWithPanel()
        {
            _ballFinishTwo.PostStateMachineEvent("ShowFinishWithPanel");
        }
        public void BallFinishThree_Empty()
        {
            _ballFinishThree.PostStateMachineEvent("empty");
        }
        public void BallFinishThree_ShowWin()
        {
            _ballFinishThree.PostStateMachineEvent("ShowWin");
        }
        public void BallFinishThree_ShowFinish()
        {
            _ballFinishThree.PostStateMachineEvent("ShowFinish");
        }
        public void BallFinishThree_ShowFinishLoop()
        {
            _ballFinishThree.PostStateMachineEvent("ShowFinishLoop");
        }
        public void BallFinishThree_ShowFinishWithPanel()
        {
            _ballFinishThree.PostStateMachineEvent("ShowFinishWithPanel");
        }
        public void BallFinishThree_ShowFinishWithPanelLoop()
        {
            _ballFinishThree.PostStateMachineEvent("ShowFinishWithPanelLoop");
        }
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
        public void BuyBtn_Up()
        {
            _buyBtn.PostStateMachineEvent("up");
        }
        public void BuyBtn_Default()
        {
            _buyBtn.PostStateMachineEvent("default");
        }
        public void BuyBtn_Down()
        {
            _buyBtn.PostStateMachineEvent("down");
        }
        public void BuyBtn_ShowShuffle()
        {
            _buyBtn.PostStateMachineEvent("showShuffle");
        }
        public void BuyBtn_DownShuffle()
        {
            _buyBtn.PostStateMachineEvent("downShuffle");
        }
        public void Logo_lotto_bonus_Defaul()
        {
            _logo_lotto_bonus.PostStateMachineEvent("defaul");
        }
        public void Logo_lotto_bonus_Restart()
        {
            _logo_lotto_bonus.PostStateMachineEvent("restart");
        }
        public void Logo_lotto_bonus_Darken()
        {
            _logo_lotto_bonus.PostStateMachineEvent("darken");
        }
        public void Logo_lotto_bonus_EndEmpty()
        {
            _logo_lotto_bonus.PostStateMachineEvent("end_empty");
        }
        public void Logo_lotto_bonus_v2_Defaul()
        {
            _logo_lotto_bonus_v2.PostStateMachineEvent("defaul");
        }
        public void Logo_lotto_bonus_v2_Restart()
        {
            _logo_lotto_bonus_v2.PostStateMachineEvent("restart");
        }
        public void Logo_lotto_bonus_v2_Darken()
        {
            _logo_lotto_bonus_v2.PostStateMachineEvent("darken");
        }
        public void Logo_lotto_bonus_v2_EndEmpty()
        {
            _logo_lotto_bonus_v2.PostStateMachineEvent("end_empty");
        }
        public void Manual_Empty()
        {
            _manual.PostStateMachineEvent("empty");
        }
        public void Manual_One()
        {
            _manual.PostStateMachineEvent("one");
        }
        public void Manual_Two()
        {
            _manual.PostStateMachineEvent("two");
        }
        public void Manual_Three()
        {
            _manual.PostStateMachineEvent("three");
        }
        public void Manual_DownShuffle()
        {
            _manual.PostStateMachineEvent("downShuffle");
        }
        public void Manual_Restart()
        {
            _manual.PostStateMachineEvent("restart");
        }
        public void Manual_EndEmpty()
        {
            _manual.PostStateMachineEvent("end_empty");
        }
        public void ManualV2_Empty()
        {
            _manualV2.PostStateMachineEvent("empty");
        }
        public void ManualV2_TwoBalls()
        {
            _manualV2.PostStateMachineEvent("twoBalls");
        }
        public void ManualV2_DownShuffle()
        {
            _manualV2.PostStateMachineEvent("downShuffle");
        }
        public void ManualV2_Restart()
        {
            _manualV2.PostStateMachineEvent("restart");
        }
        public void ManualV2_EndEmpty()
        {
            _manualV2.PostStateMachineEvent("end_empty");
        }
        public void ManualV3_Empty()
        {
            _manualV3.PostStateMachineEvent("empty");
        }
        public void ManualV3_ThreeBalls()
        {
            _manualV3.PostStateMachineEvent("threeBalls");
        }
        public void ManualV3_DownShuffle()
        {
            _manualV3.PostStateMachineEvent("downShuffle");
        }
        public void ManualV3_Restart()
        {
            _manualV3.PostStateMachineEvent("restart");
        }
        public void ManualV3_EndEmpty()
        {
            _manualV3.PostStateMachineEvent("end_empty");
        }
        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.PostStateMachineEvent("noSoundHover");
        }
        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }
        public void CloseBtn_Hide()
        {
            _closeBtn.PostStateMachineEvent("hide");
        }
        public void FinishPopup_ShowDefault()
        {
            _finishPopup.PostStateMachineEvent("ShowDefault");
        }
        public void FinishPopup_ShowFadeIn()
        {
            _finishPopup.PostStateMachineEvent("ShowFadeIn");
        }
        public void FinishPopup_ShowFadeOut()
        {
            _finishPopup.PostStateMachineEvent("ShowFadeOut");
        }
        public void Popup_Regular()
        {
            _popup.PostStateMachineEvent("regular");
        }
        public void Popup_XBall()
        {
            _popup.PostStateMachineEvent("xBall");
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
        public void CloseFinPop_Up2()
        {
            _closeFinPop.PostStateMachineEvent("up2");
        }
        public void Money_Off()
        {
            _money.PostStateMachineEvent("off");
        }
        public void Money_On()
        {
            _money.PostStateMachineEvent("on");
        }
        public void Sound_money_Off()
        {
            _sound_money.PostStateMachineEvent("off");
        }
        public void Sound_money_On()
        {
            _sound_money.PostStateMachineEvent("on");
        }
        /// <summary>
        /// Binds every field by id under its parent node, so a parent must be bound before its
        /// children are looked up. For example, _panels_container comes before _trsPanel and
        /// _bottomPanel. The base initialisation runs only after all of these fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _lottobonus = _sceneObject.FindById<ControlNode>("lottobonus");
            _money = _sceneObject.FindById<ControlNode>("money");
            _containerAnimation = _sceneObject.FindById<ControlNode>("containerAnimation");
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");
            _panels_container = _lottobonus.FindById<ContainerNode>("panels_container");
            _transitionGoldenMultiplier = _lottobonus.FindById<ContainerNode>("transitionGoldenMultiplier");
            _transitionMultiplier = _lottobonus.FindById<ContainerNode>("transitionMultiplier");
            _tooltipContainer = _lottobonus.FindById<ContainerNode>("TooltipContainer");
            _extraBenefitsBox = _lottobonus.FindById<ContainerNode>("ExtraBenefitsBox");
            _sound = _lottobonus.FindById<ControlNode>("sound");
            _globeMc = _lottobonus.FindById<ControlNode>("globeMc");
            _buyBtn = _lottobonus.FindById<ButtonNode>("BuyBtn");
            _logo_lotto_bonus = _lottobonus.FindById<ControlNode>("logo_lotto_bonus");
            _logo_lotto_bonus_v2 = _lottobonus.FindById<ControlNode>("logo_lotto_bonus_v2");
            _manual = _lottobonus.FindById<ControlNode>("manual");
            _manualV2 = _lottobonus.FindById<ControlNode>("manualV2");
            _manualV3 = _lottobonus.FindById<ControlNode>("manualV3");
            _closeBtn = _lottobonus.FindById<ButtonNode>("CloseBtn");
            _finishPopup = _lottobonus.FindById<ControlNode>("FinishPopup");
            _trsPanel = _panels_container.FindById<ControlNode>("TrsPanel");
            _bottomPanel = _panels_container.FindById<ControlNode>("BottomPanel");
            _multiplierNum = _transitionGoldenMultiplier.FindById<BitmapTextNode>("multiplierNum");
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
            _ballFinishTwo = _globeMc.FindById<ControlNode>("BallFinishTwo");
            _ballFinishThree = _globeMc.FindById<ControlNode>("BallFinishThree");
            _lottoBanner = _globeMc.FindById<ControlNode>("LottoBanner");
            _blackShadow = _globeMc.FindById<ControlNode>("BlackShadow");
            _ballIntroSound = _globeMc.FindById<ControlNode>("BallIntroSound");
            _buyTxt = _buyBtn.FindById<BitmapTextNode>("BuyTxt");
            _popup = _finishPopup.FindById<ControlNode>("Popup");
            _transitionMultipliermultiplier = _transitionMultiplier.FindById<BitmapTextNode>("multiplier");
            _logo_lotto_bonusmultiplier = _logo_lotto_bonus.FindById<BitmapTextNode>("multiplier");
            // Collects every "multiplier" node under the manual. InitLogo then writes to all of
            // them.
            _manualmultiplier = _manual.FindAllById<BitmapTextNode>("multiplier");
            _trsPanelContainer = _trsPanel.FindById<ControlNode>("TrsPanelContainer");
            _resultPanel = _bottomPanel.FindById<ControlNode>("ResultPanel");
            // Uses the same third text-animation key that InitFinishBalls uses for the third
            // finish ball.
            _textAnimation3 = _ballFinishThree.FindById<ContainerNode>(BallTextAnimation3Key);
            _lineTxt1 = _lottoBanner.FindById<MultilineBitmapTextNode>("LineTxt1");
            _titleTxt = _lottoBanner.FindById<BitmapTextNode>("TitleTxt");
            _collectBtn = _popup.FindById<ButtonNode>("CollectBtn");
            _valueTxt = _popup.FindById<BitmapTextNode>("ValueTxt");
            _multiplierTxt = _popup.FindById<BitmapTextNode>("MultiplierTxt");
            _specialBonusTxt = _popup.FindById<BitmapTextNode>("SpecialBonusTxt");
            _share = _popup.FindById<CheckBoxNode>("Share");
            _closeFinPop = _popup.FindById<ButtonNode>("CloseFinPop");
            // Each slot's text-animation child is found with BallTextAnimationKey, the same key
            // AddToAnimatingBall uses to place balls.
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
            _ballFinishTextAnimation = _ballFinish.FindById<ContainerNode>(BallTextAnimationKey);
            _ballFinishTwoTextAnimation = _ballFinishTwo.FindById<ContainerNode>(BallTextAnimationKey);
            _ballFinishThreeTextAnimation = _ballFinishThree.FindById<ContainerNode>(BallTextAnimationKey);
            _ballFinishTwoTextAnimation2 = _ballFinishTwo.FindById<ContainerNode>(BallTextAnimation2Key);
            _ballFinishThreeTextAnimation2 = _ballFinishThree.FindById<ContainerNode>(BallTextAnimation2Key);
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
            _trsTooltip = _resultPanel.FindById<ControlNode>("TrsTooltip");
            _shareCkx = _resultPanel.FindById<CheckBoxNode>("ShareCkx");
            _statusText = _resultPanel.FindById<WidgetNode>("StatusText");
            _slotoClubBoostedIndication = _resultPanel.FindById<ControlNode>("SlotoClubBoostedIndication");
            _resultPanelSpecialBonusTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelSpecialBonusTxt");
            _resultPanelMultiplierTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelMultiplierTxt");
            _resultPanelTrsBonusTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelTrsBonusTxt");
            _resultPanelValueTxt = _resultPanel.FindById<BitmapTextNode>("ResultPanelValueTxt");
            _resultPanelCollectBtn = _resultPanel.FindById<ButtonNode>("ResultPanelCollectBtn");
            // Both the collect button and the buy button have a child with id "BuyTxt". This
            // lookup is scoped to _collectBtn, so it gets a separate node.
            _collectBtnBuyTxt = _collectBtn.FindById<BitmapTextNode>("BuyTxt");
            _trsStatus = _trsTooltip.FindById<ContainerNode>("TrsStatus");
            _trsIcon = _trsStatus.FindById<ControlNode>("TrsIcon");
            _statusTxt = _trsStatus.FindById<BitmapTextNode>("StatusTxt");
            // Looked up under the TRS icon, not under the result panel.
            _line1Txt = _trsIcon.FindById<BitmapTextNode>("Line1Txt");
            base.InitializeComponents();
        }
        #endregion
    }
}
