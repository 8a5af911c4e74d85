/*
 * Drives the promotion areas of the bottom panel scene: the center bonus button, booster and bonus
 * badges, tooltips, the coins animation, the rewarded video button, the friend scoreboard
 * placeholder and background animations. Bonus display changes go through ChangeVisualState, which
 * fades out the state held in _bonusVisualState before fading in the next one. SetTimerState may
 * also start a loop that alternates the timer with a lotto day count. Three repeatable token
 * sources cancel the pending waits of the bonus, tooltip and coins flows, so a new call cancels
 * the older wait of its kind. InitializePromotionComponents must run before any other member, and
 * DisposePromotions undoes its subscriptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Panels.Bonus.Coins;
using BRITEVEX.Arena.Panels.Bottom.Scoreboard;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Panels.Bottom
{
    public partial class FaceliftBottomPanel : IFriendScoreboardView, IBottomPanelPromotionsView, ISlotoClubBottomPanelBackgroundView
    {
        /// <summary>
        /// Delays passed to GameTimer.Wait. AutoHideInterval (20 * 1000 = 20000) limits how long a
        /// tooltip stays. The next two time the coins and collect animations, and the last two time
        /// the two halves of the lotto-days loop.
        /// </summary>
        private const int AutoHideInterval = 20 * 1000;
        private const float CoinsAnimationDuration = 6800f;
        private const float BonusCollectionDuration = 3000f;
        private const float TimerShowDuration = 5000f;
        private const float LottoDaysShowDuration = 3000f;

        /// <summary>
        /// Tooltips call Keep on the dispatcher when they first appear and Release when hidden.
        /// _tooltipShown pairs the two so at most one Keep is outstanding.
        /// </summary>
        private readonly PanelDispatcher _dispatcher = new PanelDispatcher();
        /// <summary>
        /// Each source is cancelled before its flow starts a new wait. Each flow then reads Token
        /// again for that wait.
        /// </summary>
        private readonly RepeatableCancellationTokenSource _bonusStateCts = new RepeatableCancellationTokenSource();
        private readonly RepeatableCancellationTokenSource _tooltipCts = new RepeatableCancellationTokenSource();
        private readonly RepeatableCancellationTokenSource _coinsCts = new RepeatableCancellationTokenSource();

        private TouchHook _touchHook;
        private bool _tooltipShown;
        /// <summary>
        /// Mirrors the boost-me button. ChangeVisualState appends "WWB" to the timer and lotto-days
        /// events while it is set.
        /// </summary>
        private bool _isBoostMe;
        /// <summary>
        /// Null means the center button shows no bonus state, so the next ChangeVisualState posts
        /// no fade-out.
        /// </summary>
        private BonusVisualState? _bonusVisualState;
        private ScoreboardPlaceholderState _placeholderState = ScoreboardPlaceholderState.Hidden;
        /// <summary>
        /// Set by InitCoinsAnimation. Phase two is used only when both it and the canvas are
        /// non-null.
        /// </summary>
        private UIControlV3 _coinsAnimationPhaseOne;
        private UIControlV3 _coinsAnimationPhaseTwo;
        private ContainerNode _coinsAnimationCanvas;
        /// <summary>
        /// Completion source for the rewarded video button currently on screen. A click completes
        /// it early, and comparing the reference tells a call whether its own button is still the
        /// live one.
        /// </summary>
        private TaskCompletionSource<bool> _rewardedVideoShowing;

        #region Scene nodes
        public ControlNode _centerBtn;
        public ButtonNode _collectBtn1;
        public BitmapTextNode _timeText;
        public BitmapTextNode _collectText;
        public BitmapTextNode _freeCoinsText;
        public BitmapTextNode _daysNumberTxt;
        public ControlNode _greenLine;
        public ControlNode _lottoProgressContainer;
        public ContainerNode _coinsAnimationContainer;
        public WidgetNode _extrasUIIndication;
        public BitmapTextNode _extraWhiteWedgeTxt;
        public BitmapTextNode _extraMegaBonusTxt;
        public BitmapTextNode _extraTimeTxt;
        public WidgetNode _megaBonanzaContainer;
        public ButtonNode _boostMeBtn;
        public WidgetNode _starDiceTimer;
        public ButtonNode _hrPower;
        public BitmapTextNode _hrPowerTxt;
        public ControlNode _hrTooltipIntro;
        public BitmapTextNode _hrTooltipIntroLine1Txt;
        public ButtonNode _getItNowBatton;
        public ControlNode _hrTooltipInfo;
        public BitmapTextNode _hrTooltipInfoLine1Txt;
        public ButtonNode _hrTooltipInfoShareBt;
        public ButtonNode _rewardedVideoBtn;
        public BitmapTextNode _rewardedVideoTxt;
        public ContainerNode _scoreboardHolder;
        public ControlNode _scoreboardPlaceholder;
        public ButtonNode _friendsBtn;
        public ControlNode _slotoClubBackground;
        public ControlNode _christmasDecorations;
        #endregion

        #region Events
        /// <summary>
        /// Every event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action TouchHookCancelled = () => { };
        public event Action HrTooltipShareBtnClicked = () => { };
        public event Action BonanzaIndicationClicked = () => { };
        public event Action StarDiceTimerClicked = () => { };
        public event Action BoostMeVisualStateChanged = () => { };
        public event Action BonanzaBoostMeClicked = () => { };
        public event Action BonusClicked = () => { };
        public event Action GetItNowBtnClicked = () => { };
        public event Action HrPowerBtnClicked = () => { };
        public event Action LottoTimerClicked = () => { };
        public event Action HourlyBonusAnimationFinished = () => { };
        public event Action RewardedVideosClicked = () => { };
        public event Action<ScoreboardPlaceholderState, ScoreboardPlaceholderState> PlaceholderStateChanged = (previous, current) => { };
        #endregion

        #region IBottomPanelPromotionsView
        public PanelDispatcher Dispatcher => _dispatcher;

        /// <summary>
        /// Without a ScoreboardBehavior, the panel itself serves as the boosters, white wedges and
        /// bonus views.
        /// </summary>
        public IBoostersPromotionView BoostersPromotionView => ScoreboardBehavior ?? this;

        public IWhiteWedgesPromotionView WhiteWedgesPromotionView => ScoreboardBehavior ?? this;

        public IBonusPromotionView BonusPromotionView => ScoreboardBehavior ?? this;

        public WidgetNode MegaBonanzaContainer => _megaBonanzaContainer;

        /// <summary>
        /// Called from the hook's Canceled event, from the tooltip auto-hide timeout and before the
        /// placeholder opens.
        /// </summary>
        public void HideAll()
        {
            _touchHook?.Remove();
            HideTooltips();
            TouchHookCancelled();
        }
        #endregion

        public bool IsSharingEnabled { get; set; }

        public BonusCoinsAnimationType BonusCoinsAnimationType { get; set; }

        public void SetTouchHook(TouchHook touchHook)
        {
            // The old hook is unsubscribed so only the latest hook calls HideAll; the new hook
            // must not be null.
            if (_touchHook != null)
            {
                _touchHook.Canceled -= HideAll;
            }
            _touchHook = touchHook;
            _touchHook.Canceled += HideAll;
        }

        public void ShowChristmasDecorations()
        {
            _christmasDecorations.PostStateMachineEvent("showChristmasBg");
        }

        #region Boosters
        public bool IsBonanzaBoostMeShowed => _isBoostMe;

        public void ShowBonanzaBadge(double multiplier)
        {
            // Fills only the white wedge text. ShowBonanzaBadgeWithDoubleWhiteWedge also fills the
            // mega bonus text and uses a different state.
            SetText(_extraWhiteWedgeTxt, string.Format(AppResources.Panel_Bottom_WhiteWedgeX, multiplier.ToCommaSeparatedStringWithFractional()));
            _extrasUIIndication.PostStateMachineEvent("ShowElement");
        }

        public void ShowBonanzaBadgeWithDoubleWhiteWedge(double multiplier, double whiteMultiplier)
        {
            SetText(_extraWhiteWedgeTxt, string.Format(AppResources.Panel_Bottom_WhiteWedgeX, multiplier.ToCommaSeparatedStringWithFractional()));
            SetText(_extraMegaBonusTxt, string.Format(AppResources.Panel_Bottom_X, whiteMultiplier.ToCommaSeparatedStringWithFractional()));
            _extrasUIIndication.PostStateMachineEvent("ShowElementWWB");
        }

        public void HideBonanzaBadge()
        {
            _extrasUIIndication.PostStateMachineEvent("HideElement");
        }

        public void ShowBonanzaGiveYourMore(double multiplier)
        {
            ShowIntroTooltip("ShowBoostersGive", string.Format(AppResources.Panel_Bottom_TheWhiteWedgeIsX, multiplier.ToCommaSeparatedStringWithFractional()));
        }

        public void ShowBonanzaTodayOnlyWithDoubleWhiteWedge(double multiplier, double whiteMultiplier)
        {
            // The tooltip shows the product of the two multipliers; for example, 2 and 3 are shown
            // as 6.
            ShowIntroTooltip("ShowBoostersToday", string.Format(AppResources.Panel_Bottom_TheWhiteWedgeIsX, (multiplier * whiteMultiplier).ToCommaSeparatedStringWithFractional()));
        }

        public void ShowStarDiceGiveYourMore()
        {
            ShowIntroTooltip("ShowStarDice", null);
        }

        public void ShowStarDiceGiveYourMoreWithMultiplieSpecial(double multiplier)
        {
            ShowIntroTooltip("ShowStarDiceSpecial", string.Format(AppResources.Panel_Bottom_X, multiplier.ToCommaSeparatedStringWithFractional()));
        }

        public void ShowBonanzaBoostMeButton(bool isMegaBonusReady)
        {
            SetBoostMe(true, isMegaBonusReady);
        }

        public void HideBonanzaBoostMeButton(bool isMegaBonusReady)
        {
            SetBoostMe(false, isMegaBonusReady);
        }

        public void UpdateBonanzaTimer(string time)
        {
            SetText(_extraTimeTxt, time);
        }

        public void ShowDoubleWhiteWedgesBadge()
        {
            _hrPower.PostStateMachineEvent("TwoWhiteWedges");
            _hrPower.Disabled = false;
        }

        private void SetBoostMe(bool shown, bool isMegaBonus)
        {
            // Computed before the field is overwritten, so BoostMeVisualStateChanged fires only
            // when the shown flag actually flips.
            var changed = _isBoostMe != shown;
            _isBoostMe = shown;
            _boostMeBtn.PostStateMachineEvent(shown ? "ShowElement" : "HideElement");
            _collectBtn1.PostStateMachineEvent(shown ? "up2" : "up");
            // The center button and its label change only in the timer or lotto-timer states. For
            // example, showing boost-me during the lotto timer posts "LottoDaysFadeInToBoostMe",
            // and hiding it during the timer posts "TimerShowFadeInFromBoostMe".
            if (_bonusVisualState == BonusVisualState.Timer || _bonusVisualState == BonusVisualState.LottoTimer)
            {
                var lotto = _bonusVisualState == BonusVisualState.LottoTimer;
                _centerBtn.PostStateMachineEvent(string.Format(lotto ? "LottoDaysFadeIn{0}BoostMe" : "TimerShowFadeIn{0}BoostMe", shown ? "To" : "From"));
                SetText(_freeCoinsText, lotto ? AppResources.Panel_Bottom_LottoBonusIn
                    : isMegaBonus ? AppResources.Panel_Bottom_MegaBonusIn : AppResources.Panel_Bottom_SpecialBonusIn);
            }
            if (changed)
            {
                BoostMeVisualStateChanged();
            }
        }
        #endregion

        #region Bonus
        public bool IsCoinsAnimationActive { get; private set; }

        public void HideBonusButton()
        {
            // Cancelling stops any lotto-days loop, and clearing the state means the next
            // ChangeVisualState starts without a fade-out.
            _bonusStateCts.Cancel();
            _bonusVisualState = null;
            _centerBtn.PostStateMachineEvent("Empty");
        }

        public async Task ShowRewardedVideoWatchButton(int durationMs, string description)
        {
            SetText(_rewardedVideoTxt, description);
            _rewardedVideoBtn.PostStateMachineEvent("ShowElement");
            // A fresh source per call marks this call's showing. A later call replaces the field,
            // and a click clears it.
            var showing = new TaskCompletionSource<bool>();
            _rewardedVideoShowing = showing;
            await Task.WhenAny(GameTimer.Wait(durationMs, FramePulse), showing.Task);
            // The button is hidden here only if it is still this call's. A click has already
            // hidden it, and a newer call keeps it for itself.
            if (_rewardedVideoShowing == showing)
            {
                _rewardedVideoShowing = null;
                _rewardedVideoBtn.PostStateMachineEvent("HideElement");
            }
        }

        public async Task SetTimerState(BonusModel bonusModel)
        {
            // Cancelling first stops a lotto-days loop started by an earlier call before the new
            // state is shown.
            _bonusStateCts.Cancel();
            var token = _bonusStateCts.Token;
            var bonusType = bonusModel.BonusType;
            // The state change is started before the green line event and awaited afterwards, so
            // both animations begin together.
            var changeState = ChangeVisualState(bonusType.GetTimerVisualState(), bonusType, 0);
            // The lotto bonus always shows 4 parts; other types clamp Counter to 0..5. Counter 7
            // gives "Show5Parts", 1 gives "Show1Part" and -2 gives "Show0Parts".
            var parts = bonusType == BonusType.LottoBonus ? 4 : Math.Max(0, Math.Min(5, bonusModel.Counter));
            _greenLine.PostStateMachineEvent(parts == 1 ? "Show1Part" : string.Format("Show{0}Parts", parts));
            await changeState;
            var lottoDay = bonusModel.LottoConsecutiveDay;
            // A lotto day of 1 to 3 leaves 4 - lottoDay days, so day 1 shows 3 and day 3 shows 1.
            // The token check skips the loop if another state call arrived during the fade.
            if (bonusType != BonusType.LottoBonus && 1 <= lottoDay && lottoDay <= 3 && !token.IsCancellationRequested)
            {
                // Not awaited; the loop runs until this call's token is cancelled.
                RunTimerWithLottoDays(bonusType, 4 - lottoDay, token);
            }
        }

        public Task SetBonusReady(BonusModel bonusModel)
        {
            _bonusStateCts.Cancel();
            // The token is cancelled for every type, but types outside the switch leave the
            // current visual state untouched.
            switch (bonusModel.BonusType)
            {
                case BonusType.SpecialBonus:
                case BonusType.FreeCoins:
                    return ChangeVisualState(BonusVisualState.FreeCoins, bonusModel.BonusType, 0);
                case BonusType.MegaBonus:
                case BonusType.RespinMegaBonus:
                    return ChangeVisualState(BonusVisualState.MegaBonus, bonusModel.BonusType, 0);
                case BonusType.LottoBonus:
                    return ChangeVisualState(BonusVisualState.LottoBonus, bonusModel.BonusType, 0);
                default:
                    return Task.CompletedTask;
            }
        }

        public void UpdateBonusTimer(TimeSpan timeSpan)
        {
            // One hour, five minutes and nine seconds prints "01:05:09".
            SetText(_timeText, timeSpan.ToString(@"hh\:mm\:ss"));
        }

        public void ShowHrBadge(bool enabled = true)
        {
            // Passing false shows the disabled variant and disables the button node as well.
            _hrPower.PostStateMachineEvent(enabled ? "3hr" : "3hr_disabled");
            _hrPower.Disabled = !enabled;
        }

        public void ShowTurboBadge()
        {
            _hrPower.PostStateMachineEvent("Turbo");
            _hrPower.Disabled = false;
        }

        public void ShowSpecialBonusBadge(double multiplier)
        {
            SetText(_hrPowerTxt, string.Format(AppResources.Panel_Bottom_X, multiplier.ToCommaSeparatedStringWithFractional()));
            _hrPower.PostStateMachineEvent("X2");
            _hrPower.Disabled = false;
        }

        public void HideBonusBadge()
        {
            _hrPower.PostStateMachineEvent("Hide");
            _hrPower.Disabled = true;
        }

        public void ShowPersonalVipSpecialBonusBadge(int percents)
        {
            // For example, 15 prints "+15%".
            SetText(_hrPowerTxt, "+" + percents + "%");
            _hrPower.PostStateMachineEvent("Percents");
            _hrPower.Disabled = false;
        }

        public void ShowHrPowerReminderTooltip()
        {
            ShowIntroTooltip("ShowElement", null);
        }

        public void ShowGetBonusFasterTooltip()
        {
            ShowIntroTooltip("ShowGetBonusFaster", null);
        }

        /// <summary>
        /// Hiding either tooltip releases the dispatcher and cancels the auto-hide wait, even if
        /// the other tooltip is still shown.
        /// </summary>
        public void HideHrTooltip()
        {
            _hrTooltipIntro.PostStateMachineEvent("ShowEmpty");
            ReleaseTooltip();
        }

        public void ShowHrTooltip()
        {
            ShowInfoTooltip("ShowElement", null, false);
        }

        public void ShowSpecialBonusMultipliedTooltip(double multiplier)
        {
            ShowInfoTooltip("X2", string.Format(AppResources.Panel_Bottom_X, multiplier.ToCommaSeparatedStringWithFractional()), false);
        }

        public void ShowHrTooltipSpecialBonus(int percents)
        {
            ShowInfoTooltip("Percents", "+" + percents + "%", false);
        }

        public void ShowTurboTooltip(double multiplier, double hours, bool sharing)
        {
            ShowInfoTooltip("Turbo", TurboText(multiplier, hours), sharing);
        }

        public void ShowTurboTooltip2HrPower(double multiplier, double hours, bool sharing)
        {
            ShowInfoTooltip("Turbo2HrPower", TurboText(multiplier, hours), sharing);
        }

        public void HideBonusTooltip()
        {
            _hrTooltipInfo.PostStateMachineEvent("ShowEmpty");
            ReleaseTooltip();
        }

        public void HideBonusInfo()
        {
            HideBonusTooltip();
            HideHrTooltip();
            HideBonusBadge();
        }

        public void InitCoinsAnimation(UIControlV3 coinsAnimationPhaseOne, UIControlV3 coinsAnimationPhaseTwo, ContainerNode canvas)
        {
            _coinsAnimationPhaseOne = coinsAnimationPhaseOne;
            _coinsAnimationPhaseTwo = coinsAnimationPhaseTwo;
            _coinsAnimationCanvas = canvas;
        }

        /// <summary>
        /// Ignored until InitCoinsAnimation has run and while a run is active, so overlapping calls
        /// never add the same control twice.
        /// </summary>
        public async void RunCoinsAnimation()
        {
            if (_coinsAnimationPhaseOne == null || IsCoinsAnimationActive)
            {
                return;
            }
            _coinsCts.Cancel();
            var token = _coinsCts.Token;
            IsCoinsAnimationActive = true;
            _coinsAnimationContainer.AddChild(_coinsAnimationPhaseOne);
            if (_coinsAnimationPhaseTwo != null && _coinsAnimationCanvas != null)
            {
                _coinsAnimationCanvas.AddChild(_coinsAnimationPhaseTwo);
            }
            try
            {
                await GameTimer.Wait(CoinsAnimationDuration, token, FramePulse);
            }
            catch (OperationCanceledException)
            {
                // Whoever cancelled the token is responsible for removal: StopCoinsAnimation and
                // DisposePromotions both call RemoveCoinsAnimation right after cancelling.
                return;
            }
            RemoveCoinsAnimation();
        }

        public void StopCoinsAnimation()
        {
            _coinsCts.Cancel();
            RemoveCoinsAnimation();
        }

        /// <summary>
        /// Takes no token, so HourlyBonusAnimationFinished is raised after the delay even if the
        /// panel changed state meanwhile.
        /// </summary>
        public async void AnimateBonusCollection()
        {
            _centerBtn.PostStateMachineEvent("FreeCoinsStarted");
            await GameTimer.Wait(BonusCollectionDuration, framePulse: FramePulse);
            HourlyBonusAnimationFinished();
        }

        private void RemoveCoinsAnimation()
        {
            // The guard makes removal safe to call twice, for example from StopCoinsAnimation and
            // then DisposePromotions.
            if (!IsCoinsAnimationActive)
            {
                return;
            }
            IsCoinsAnimationActive = false;
            // The controls stay in their fields, so the next RunCoinsAnimation adds the same
            // instances again.
            _coinsAnimationContainer.RemoveChild(_coinsAnimationPhaseOne, ComponentRemoveMode.None);
            if (_coinsAnimationPhaseTwo != null && _coinsAnimationCanvas != null)
            {
                _coinsAnimationCanvas.RemoveChild(_coinsAnimationPhaseTwo, ComponentRemoveMode.None);
            }
        }

        private static string TurboText(double multiplier, double hours)
        {
            // Produces the formatted multiplier, a space, the formatted hours and "H".
            return string.Format(AppResources.Panel_Bottom_X, multiplier.ToCommaSeparatedStringWithFractional()) + " " + hours.ToCommaSeparatedStringWithFractional() + "H";
        }

        private async void RunTimerWithLottoDays(BonusType bonusType, int daysToLotto, CancellationToken token)
        {
            try
            {
                // Alternates the timer and the lotto-days display: TimerShowDuration on the timer,
                // then LottoDaysShowDuration on the day count, repeating until the token is
                // cancelled.
                while (true)
                {
                    await GameTimer.Wait(TimerShowDuration, token, FramePulse);
                    // Checked again after each wait, so a cancellation is honored before the next
                    // state change even if the wait returned normally.
                    token.ThrowIfCancellationRequested();
                    await ChangeVisualState(BonusVisualState.LottoTimer, bonusType, daysToLotto);
                    await GameTimer.Wait(LottoDaysShowDuration, token, FramePulse);
                    token.ThrowIfCancellationRequested();
                    await ChangeVisualState(bonusType.GetTimerVisualState(), bonusType, 0);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task ChangeVisualState(BonusVisualState nextState, BonusType bonusType, int daysToLotto)
        {
            var wwb = _isBoostMe ? "WWB" : string.Empty;
            string fadeOut = null;
            // The fade-out follows the state being left. For example, leaving Timer with boost-me
            // shown posts "TimerShowFadeOutWWB", and a null state posts nothing.
            switch (_bonusVisualState)
            {
                case BonusVisualState.FreeCoins:
                    fadeOut = "FreeCoinsShowFadeOut";
                    break;
                case BonusVisualState.MegaBonus:
                    fadeOut = "MegaBonusShowFadeOut";
                    break;
                case BonusVisualState.Timer:
                case BonusVisualState.StarDiceTimer:
                    fadeOut = "TimerShowFadeOut" + wwb;
                    break;
                case BonusVisualState.LottoTimer:
                    fadeOut = "LottoDaysFadeOut" + wwb;
                    break;
                case BonusVisualState.LottoBonus:
                    fadeOut = "LottoFadeOut";
                    break;
            }
            // The new state is stored before the fade-out is awaited, so a call arriving during
            // the fade already treats the new state as current.
            _bonusVisualState = nextState;
            if (fadeOut != null)
            {
                // Only the fade-out is awaited; the fade-in events are posted without waiting.
                await _centerBtn.PostStateMachineEventAsync(fadeOut);
            }
            switch (nextState)
            {
                case BonusVisualState.FreeCoins:
                    SetText(_collectText, AppResources.Panels_Bottom_scene_collectText_CollectSpecialBonus);
                    _centerBtn.PostStateMachineEvent("FreeCoinsShowFadeIn");
                    break;
                case BonusVisualState.MegaBonus:
                    SetText(_collectText, AppResources.Panels_Bottom_scene_collectText_CollectMegaBonus);
                    _centerBtn.PostStateMachineEvent("MegaBonusShowFadeIn");
                    break;
                case BonusVisualState.LottoBonus:
                    SetText(_collectText, AppResources.Bottom_line_CollectLotoBonus);
                    _centerBtn.PostStateMachineEvent("LottoFadeIn");
                    break;
                case BonusVisualState.Timer:
                case BonusVisualState.StarDiceTimer:
                    _centerBtn.PostStateMachineEvent((nextState == BonusVisualState.StarDiceTimer ? "StarDiceTimerShowFadeIn" : "TimerShowFadeIn") + wwb);
                    // The label follows the bonus type rather than the visual state, so the star
                    // dice timer reuses the special bonus label for types other than mega and
                    // lotto.
                    SetText(_freeCoinsText, bonusType == BonusType.MegaBonus ? AppResources.Panels_Bottom_scene_freeCoinsText_MegaBonusIn
                        : bonusType == BonusType.LottoBonus ? AppResources.Bottom_line_LottoBonusIn
                        : AppResources.Panels_Bottom_scene_freeCoinsText_SpecialBonusIn);
                    break;
                case BonusVisualState.LottoTimer:
                    SetText(_freeCoinsText, AppResources.Bottom_line_LottoBonusIn);
                    // With 3 days the format gets 3 and "S", posting "Show3Days". With 1 day the
                    // suffix is empty and the event is "Show1Day".
                    SetText(_daysNumberTxt, string.Format(AppResources.Bottom_line_LottoBonusInDays, daysToLotto, daysToLotto == 1 ? string.Empty : "S"));
                    _centerBtn.PostStateMachineEvent("LottoDaysFadeIn" + wwb);
                    _lottoProgressContainer.PostStateMachineEvent(daysToLotto == 1 ? "Show1Day" : string.Format("Show{0}Days", daysToLotto));
                    break;
            }
        }

        private void OnCollectClicked()
        {
            // A click while the lotto day count is shown raises LottoTimerClicked instead of
            // BonusClicked.
            if (_bonusVisualState == BonusVisualState.LottoTimer)
            {
                LottoTimerClicked();
                return;
            }
            BonusClicked();
        }
        #endregion

        #region Tooltips
        private void ShowIntroTooltip(string state, string text)
        {
            if (text != null)
            {
                SetText(_hrTooltipIntroLine1Txt, text);
            }
            // The info tooltip is cleared first, and ShowInfoTooltip clears the intro one, so the
            // two never show together.
            _hrTooltipInfo.PostStateMachineEvent("ShowEmpty");
            _hrTooltipIntro.PostStateMachineEvent(state);
            KeepTooltip();
        }

        private void ShowInfoTooltip(string state, string text, bool sharing)
        {
            if (text != null)
            {
                SetText(_hrTooltipInfoLine1Txt, text);
            }
            // The share variant needs both the caller's request and IsSharingEnabled. Only that
            // variant hands the share button to the touch hook.
            var share = sharing && IsSharingEnabled;
            _hrTooltipIntro.PostStateMachineEvent("ShowEmpty");
            _hrTooltipInfo.PostStateMachineEvent(share ? state + "_share" : state);
            KeepTooltip(share ? _hrTooltipInfoShareBt : null);
        }

        private async void KeepTooltip(AbstractNode touchable = null)
        {
            // Keep is called only on the first tooltip; showing another while one is up does not
            // add a second Keep.
            if (!_tooltipShown)
            {
                _tooltipShown = true;
                _dispatcher.Keep();
            }
            if (_touchHook != null)
            {
                if (touchable != null)
                {
                    _touchHook.Add(touchable);
                }
                else
                {
                    _touchHook.Add();
                }
            }
            // Cancelling the earlier wait gives every newly shown tooltip the full
            // AutoHideInterval before HideAll runs.
            _tooltipCts.Cancel();
            var token = _tooltipCts.Token;
            try
            {
                await GameTimer.Wait(AutoHideInterval, token, FramePulse);
                HideAll();
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void ReleaseTooltip()
        {
            // ReleaseTooltip cancels the pending auto-hide and calls Release on the dispatcher
            // only when a Keep is outstanding.
            _tooltipCts.Cancel();
            if (_tooltipShown)
            {
                _tooltipShown = false;
                _dispatcher.Release();
            }
        }

        private void HideTooltips()
        {
            _tooltipCts.Cancel();
            _hrTooltipIntro.PostStateMachineEvent("ShowEmpty");
            _hrTooltipInfo.PostStateMachineEvent("ShowEmpty");
            ReleaseTooltip();
        }
        #endregion

        #region Friend scoreboard
        public IBottomPanelPromotionsBehavior ScoreboardBehavior { get; set; }

        public Evtero.Game GetGame => Game;

        public ScoreboardPlaceholderState BottomPlaceholderState => _placeholderState;

        public bool FriendsButtonEnabled
        {
            get { return !_friendsBtn.Disabled; }
            set { _friendsBtn.Disabled = !value; }
        }

        public void SetScoreboard(AbstractNode node)
        {
            _scoreboardHolder.AddChild(node);
        }

        public void RemoveScoreboard(AbstractNode node, ComponentRemoveMode mode)
        {
            // Null nodes and nodes held by a different parent are ignored.
            if (node != null && node.Parent == _scoreboardHolder)
            {
                _scoreboardHolder.RemoveChild(node, mode);
            }
        }

        public async Task TogglePlaceholder()
        {
            // Only the settled states toggle. A call during Showing or Hiding does nothing, so the
            // animation is never reversed midway.
            switch (_placeholderState)
            {
                case ScoreboardPlaceholderState.Hidden:
                    // Opening the placeholder first hides any tooltip and touch hook.
                    HideAll();
                    SetPlaceholderState(ScoreboardPlaceholderState.Showing);
                    await _scoreboardPlaceholder.PostStateMachineEventAsync("Show");
                    SetPlaceholderState(ScoreboardPlaceholderState.Shown);
                    break;
                case ScoreboardPlaceholderState.Shown:
                    SetPlaceholderState(ScoreboardPlaceholderState.Hiding);
                    await _scoreboardPlaceholder.PostStateMachineEventAsync("Hide");
                    SetPlaceholderState(ScoreboardPlaceholderState.Hidden);
                    break;
            }
        }

        /// <summary>
        /// Wired to the friends button; it only closes a fully shown placeholder and ignores the
        /// other states.
        /// </summary>
        public async void Collapse()
        {
            if (_placeholderState == ScoreboardPlaceholderState.Shown)
            {
                await TogglePlaceholder();
            }
        }

        public void ShowFriendScoreboardButtonPlayWithYourFriends()
        {
            _friendsBtn.PostStateMachineEvent("PlayWithYourFriends");
        }

        public void ScoreboardButtonShowError()
        {
            _friendsBtn.PostStateMachineEvent("Error");
        }

        public Task ShowFriendScoreboardSpinMore()
        {
            return _friendsBtn.PostStateMachineEventAsync("SpinMore");
        }

        public void ShowCloseMessage()
        {
            _friendsBtn.PostStateMachineEvent("CloseMessage");
        }

        private void SetPlaceholderState(ScoreboardPlaceholderState state)
        {
            var previous = _placeholderState;
            _placeholderState = state;
            // The event reports both the previous and the new state, including the transitional
            // Showing and Hiding states.
            PlaceholderStateChanged(previous, state);
        }
        #endregion

        #region ISlotoClubBottomPanelBackgroundView
        public void ShowSlotoClubEnteringAnimation()
        {
            _slotoClubBackground.PostStateMachineEvent("Entering");
        }

        public void ShowSlotoClubBackground()
        {
            _slotoClubBackground.PostStateMachineEvent("Background");
        }

        public void ShowSlotoClubStaticAnimation()
        {
            _slotoClubBackground.PostStateMachineEvent("Static");
        }
        #endregion

        private static void SetText(BitmapTextNode node, string text)
        {
            // A null text is shown as empty instead of being passed to the renderer.
            node.TextLineRenderer.Text = text ?? string.Empty;
        }

        private void InitializePromotionComponents()
        {
            // Child nodes are looked up under their parents, so parents are found first.
            // Subscriptions are added only after all nodes exist.
            _centerBtn = _sceneObject.FindById<ControlNode>("CenterBtn");
            _collectBtn1 = _centerBtn.FindById<ButtonNode>("CollectBtn1");
            _timeText = _centerBtn.FindById<BitmapTextNode>("TimeText");
            _collectText = _centerBtn.FindById<BitmapTextNode>("CollectText");
            _freeCoinsText = _centerBtn.FindById<BitmapTextNode>("FreeCoinsText");
            _daysNumberTxt = _centerBtn.FindById<BitmapTextNode>("DaysNumberTxt");
            _greenLine = _centerBtn.FindById<ControlNode>("GreenLine");
            _lottoProgressContainer = _centerBtn.FindById<ControlNode>("LottoProgressContainer");
            _coinsAnimationContainer = _centerBtn.FindById<ContainerNode>("CoinsAnimationContainer");
            _extrasUIIndication = _sceneObject.FindById<WidgetNode>("ExtrasUIIndication");
            _extraWhiteWedgeTxt = _extrasUIIndication.FindById<BitmapTextNode>("ExtraWhiteWedgeTxt");
            _extraMegaBonusTxt = _extrasUIIndication.FindById<BitmapTextNode>("ExtraMegaBonusTxt");
            _extraTimeTxt = _extrasUIIndication.FindById<BitmapTextNode>("ExtraTimeTxt");
            _megaBonanzaContainer = _sceneObject.FindById<WidgetNode>("MegaBonanzaContainer");
            _boostMeBtn = _sceneObject.FindById<ButtonNode>("BoostMeBtn");
            _starDiceTimer = _sceneObject.FindById<WidgetNode>("StarDiceTimer");
            _hrPower = _sceneObject.FindById<ButtonNode>("HrPower");
            _hrPowerTxt = _hrPower.FindById<BitmapTextNode>("HrPowerTxt");
            _hrTooltipIntro = _sceneObject.FindById<ControlNode>("HrTooltipIntro");
            _hrTooltipIntroLine1Txt = _hrTooltipIntro.FindById<BitmapTextNode>("Line1Txt");
            _getItNowBatton = _hrTooltipIntro.FindById<ButtonNode>("GetItNowBatton");
            _hrTooltipInfo = _sceneObject.FindById<ControlNode>("HrTooltipInfo");
            _hrTooltipInfoLine1Txt = _hrTooltipInfo.FindById<BitmapTextNode>("Line1Txt");
            _hrTooltipInfoShareBt = _hrTooltipInfo.FindById<ButtonNode>("ShareBt");
            _rewardedVideoBtn = _sceneObject.FindById<ButtonNode>("RewardedVideoBtn");
            _rewardedVideoTxt = _rewardedVideoBtn.FindById<BitmapTextNode>("RewardedVideoTxt");
            _scoreboardHolder = _sceneObject.FindById<ContainerNode>("ScoreboardHolder");
            _scoreboardPlaceholder = _sceneObject.FindById<ControlNode>("ScoreboardPlaceholder");
            _friendsBtn = _sceneObject.FindById<ButtonNode>("FriendsBtn");
            _slotoClubBackground = _sceneObject.FindById<ControlNode>("SlotoClubBackground");
            _christmasDecorations = _sceneObject.FindById<ControlNode>("ChristmasDecorations");

            _collectBtn1.Clicked += OnCollectClicked;
            _boostMeBtn.Clicked += OnBoostMeClicked;
            _hrPower.Clicked += OnHrPowerClicked;
            _getItNowBatton.Clicked += OnGetItNowClicked;
            _hrTooltipInfoShareBt.Clicked += OnShareClicked;
            _rewardedVideoBtn.Clicked += OnRewardedVideoClicked;
            _friendsBtn.Clicked += Collapse;
            _extrasUIIndication.TouchEvent += OnBonanzaIndicationTouched;
            _starDiceTimer.TouchEvent += OnStarDiceTimerTouched;
            // The hour-power button starts disabled; each badge method sets Disabled to match the
            // badge it shows.
            _hrPower.Disabled = true;
        }

        private void OnBoostMeClicked()
        {
            BonanzaBoostMeClicked();
        }

        private void OnHrPowerClicked()
        {
            HrPowerBtnClicked();
        }

        private void OnGetItNowClicked()
        {
            // The hook is cancelled before the event is raised; OnShareClicked does the opposite.
            _touchHook?.Cancel();
            GetItNowBtnClicked();
        }

        private void OnShareClicked()
        {
            HrTooltipShareBtnClicked();
            _touchHook?.Cancel();
        }

        private void OnRewardedVideoClicked()
        {
            var showing = _rewardedVideoShowing;
            // The field is cleared before the source is completed, so the waiting
            // ShowRewardedVideoWatchButton sees a different reference and does not post
            // HideElement again.
            _rewardedVideoShowing = null;
            _rewardedVideoBtn.PostStateMachineEvent("HideElement");
            showing?.TrySetResult(true);
            RewardedVideosClicked();
        }

        private void OnBonanzaIndicationTouched(WidgetNode widget, AbstractTouchEvent touchEvent)
        {
            // Only the touch-up event counts as a click on these widgets.
            if (touchEvent is UpEvent)
            {
                BonanzaIndicationClicked();
            }
        }

        private void OnStarDiceTimerTouched(WidgetNode widget, AbstractTouchEvent touchEvent)
        {
            if (touchEvent is UpEvent)
            {
                StarDiceTimerClicked();
            }
        }

        private void DisposePromotions()
        {
            // All three flows are cancelled before removal so no pending wait acts on the panel
            // afterwards. The touch hook itself is only unsubscribed, not removed.
            _bonusStateCts.Cancel();
            _tooltipCts.Cancel();
            _coinsCts.Cancel();
            RemoveCoinsAnimation();
            ReleaseTooltip();
            if (_touchHook != null)
            {
                _touchHook.Canceled -= HideAll;
            }
            _collectBtn1.Clicked -= OnCollectClicked;
            _boostMeBtn.Clicked -= OnBoostMeClicked;
            _hrPower.Clicked -= OnHrPowerClicked;
            _getItNowBatton.Clicked -= OnGetItNowClicked;
            _hrTooltipInfoShareBt.Clicked -= OnShareClicked;
            _rewardedVideoBtn.Clicked -= OnRewardedVideoClicked;
            _friendsBtn.Clicked -= Collapse;
            _extrasUIIndication.TouchEvent -= OnBonanzaIndicationTouched;
            _starDiceTimer.TouchEvent -= OnStarDiceTimerTouched;
        }
    }
}
