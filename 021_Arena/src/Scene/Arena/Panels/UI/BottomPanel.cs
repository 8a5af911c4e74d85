/*
 * Drives a bottom-panel UI control built from a scene resource: it finds child scene objects by
 * id, switches each one's look by posting named events to its state machine, and passes button
 * clicks out through public Action events. The center button moves between collect states and
 * timer states through ChangeVisualState, which fades out whatever state is active before fading
 * in the next one. SetTimerState can also start a background loop that alternates the timer and
 * lotto-days displays until _cts is cancelled. Tooltips and windows register with a TouchHookLazy,
 * and HideAll resets them when that hook is cancelled or the 20-second timer fires, except for any
 * window whose share button is still held down. The constructor body dereferences fields that only
 * InitializeComponents assigns, so those lookups must have run by then, and most Show methods need
 * SetTouchHook to have been called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Sound;
using Button = Evtero.SceneV2.Widgets.Button;

namespace BRITEVEX.Arena.Panels.UI
{
    [SceneResource("Panels/Bottom/scene@.object")]
    public class
        BottomPanel : UIControl
    {
        #region Memebers

        #region sceneObjects

        /// <summary>
        /// Top-level children of the root scene object, resolved by id in InitializeComponents.
        /// Apart from the click and touch wiring in the constructor, the panel changes them only by
        /// posting events to their state machines.
        /// </summary>
        protected SceneObject _hrTooltipIntro;
        protected SceneObject _extrasUIIndication;
        protected SceneObject _speciailWindow;
        protected SceneObject _jumboWindow;
        protected SceneObject _hrTooltipInfo;
        protected Button _hrPower;
        protected SceneObject _speciaGifts;
        protected SceneObject _twoWhiteWedgesTooltip;
        protected SceneObject _specialTournament;
        protected SceneObject _ribbon;
        protected SceneObject _centerBtn;
        protected SceneObject _notification;
        protected SceneObject _shining;
        protected Button _rightBtn;
        protected Button _leftBtn;
        #endregion

        #region textLabels

        /// <summary>
        /// Labels and widgets found under the top-level objects: the Extra* labels sit under
        /// _extrasUIIndication, the collect, timer and day labels under _centerBtn, and the Line*
        /// labels under each tooltip or window.
        /// </summary>
        protected TextSceneObject _line6Txt;
        protected TextSceneObject _line5Txt;
        protected Button _getItNowBatton;
        /// <summary>
        /// Each Extra* label has a *Back twin, and the booster methods always write the same text
        /// to both.
        /// </summary>
        protected TextSceneObject _extraTimeTxt;
        protected TextSceneObject _extraTimeTxtBack;
        protected TextSceneObject _extraWhiteWedgeTxt;
        protected TextSceneObject _extraWhiteWedgeTxtBack;
        protected TextSceneObject _extraMegaBonusTxt;
        protected TextSceneObject _extraMegaBonusTxtBack;
        protected TextSceneObject _freeCoinsTextLottoBonus;
        protected TextSceneObject _collectText;
        protected TextSceneObject _freeCoinsText;
        protected TextSceneObject _daysNumberTxt;
        protected SceneObject _greenLine;
        protected SceneObject _coinsAnimationContainer;
        protected SceneObject _lottoProgressContainer;
        protected TextSceneObject _timeText;
        protected Button _collectBtn1;
        protected SceneObject _special;
        protected TextSceneObject _notificationText;
        /// <summary>
        /// These are collections because FindAllById returns every object with that id inside the
        /// tooltip, so several labels can share one id.
        /// </summary>
        protected IReadOnlyCollection<TextSceneObject> _hrTooltipIntroLine4Txt;
        protected TextSceneObject _hrTooltipInfoLine4Txt;
        protected MultilineTextSceneObject _hrTooltipIntroLine3Txt;
        protected IReadOnlyCollection<TextSceneObject> _hrTooltipInfoLine3Txt;
        protected TextSceneObject _hrTooltipIntroLine2Txt;
        protected TextSceneObject _speciailWindowLine2Txt;
        protected TextSceneObject _jumboWindowLine2Txt;
        protected IReadOnlyCollection<TextSceneObject> _hrTooltipInfoLine2Txt;
        protected TextSceneObject _twoWhiteWedgesTooltipLine2Txt;
        protected MultilineTextSceneObject _hrTooltipIntroLine1Txt;
        protected MultilineTextSceneObject _speciailWindowLine1Txt;
        protected MultilineTextSceneObject _jumboWindowLine1Txt;
        protected IReadOnlyCollection<TextSceneObject> _hrTooltipInfoLine1Txt;
        protected MultilineTextSceneObject _twoWhiteWedgesTooltipLine1Txt;
        /// <summary>
        /// Each share button has a matching "touched" flag near the end of the class that keeps its
        /// window open while a finger is on the button.
        /// </summary>
        protected Button _speciailWindowShareBt;
        protected Button _jumboWindowShareBt;
        protected Button _hrTooltipInfoShareBt;
        protected Button _twoWhiteWedgesTooltipShareBt;
        protected TextSceneObject _btnName;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// 20 * 1000 = 20000 ms. _timer uses this as a one-shot interval, so 20 seconds after
        /// RunTimer the panel hides its popups through OnTimerElapsed.
        /// </summary>
        public const int AutoHideInterval = 20*1000; //20 seconds

        /// <summary>
        /// Subscribes to widget events only; the widgets themselves must already have been resolved
        /// by InitializeComponents.
        /// </summary>
        public BottomPanel(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            // The lambda reads OpenTournaments each time it is clicked, so handlers added to that
            // event later still run. Subscribing the event's delegate directly would capture only
            // the handlers present at this moment.
            _leftBtn.Clicked += () => OpenTournaments();
            _rightBtn.Clicked += HandleGiftClick;
            // Routes the collect click by the displayed state: while the lotto-days display is up,
            // LottoTimerClicked fires, and in every other state BonusClicked fires.
            _collectBtn1.Clicked += () =>
            {
                if (_currentBonusVisualState == BonusVisualState.LottoTimer)
                {
                    LottoTimerClicked();
                    return;
                }

                BonusClicked();
            };
            _hrPower.Clicked += () => HrPowerBtnClicked();
            // The power button ignores touches until EnableHrPowerButton(true) is called.
            _hrPower.IsTouchable = false;
            // The touched flag is cleared before the hook is cancelled, so any HideAll that
            // follows is free to reset this window. Each of the four share handlers follows the
            // same order.
            _hrTooltipInfoShareBt.Clicked += () =>
            {
                _hrTooltipInfoShareBtnTouched = false;
                 OnHrTooltipInfoShareBtnClicked();
                _touchHook.Cancel();
            };
            _jumboWindowShareBt.Clicked += () =>
            {
                _jumboWindowShareBtnTouched = false;
                OnJumboWindowShareBtnClicked();
                _touchHook.Cancel();
            };
            _speciailWindowShareBt.Clicked += () =>
            {
                _speciailWindowShareBtnTouched = false;
                OnSpeciailWindowShareBtnClicked();
                _touchHook.Cancel();
            };
            _twoWhiteWedgesTooltipShareBt.Clicked += () =>
            {
                _twoWhiteWedgesTooltipShareBtTouched = false;
                OnTwoWhiteWedgesTooltipShareClicked();
                _touchHook.Cancel();
            };
            // The lambda passes the field itself by ref, so ShareBtnTouchEvent writes straight
            // into the matching flag.
            _hrTooltipInfoShareBt.TouchEvent +=
                (o, t) => ShareBtnTouchEvent(t, ref _hrTooltipInfoShareBtnTouched);
            _jumboWindowShareBt.TouchEvent +=
                (o, t) => ShareBtnTouchEvent(t, ref _jumboWindowShareBtnTouched);
            _speciailWindowShareBt.TouchEvent +=
                (o, t) => ShareBtnTouchEvent(t, ref _speciailWindowShareBtnTouched);
            _twoWhiteWedgesTooltipShareBt.TouchEvent +=
                (o, t) => ShareBtnTouchEvent(t, ref _twoWhiteWedgesTooltipShareBtTouched);
            
            // A touch on a window's body cancels the touch hook, the same as a touch elsewhere.
            _hrTooltipInfo.Touch += (o, t) => _touchHook.Cancel();
            _jumboWindow.Touch += (o, t) => _touchHook.Cancel();
            _speciailWindow.Touch += (o, t) => _touchHook.Cancel();
            _twoWhiteWedgesTooltip.Touch += (o, t) => _touchHook.Cancel();
            // Cancelled at the start of SetBonusReady and SetTimerState to stop any
            // RunTimerWithLottoDays loop that is still running.
            _cts = new RepeatableCancellationTokenSource();
            // One-shot timer; RunTimer restarts it, and OnTimerElapsed stops it after hiding the
            // popups.
            _timer = new GameTimer(AutoHideInterval, GameTimer.TimerMode.RunOnceStoppable);
            _timer.Elapsed += OnTimerElapsed;

            // Puts six of the popups into their default, empty or hidden state so the panel starts
            // with nothing shown. The intro tooltip and the special window are not reset here.
            SpeciaGifts_Default();
            SpecialTournament_Default();
            TwoWhiteWedgesTooltip_Default();
            HrTooltipInfo_ShowEmpty();
            HrPower_Hide();
            JumboWindow_Default();
        }

        /// <summary>
        /// A long touch is checked first and only accepted, so it never sets the flag. A normal
        /// touch-down marks the button as held, which makes HideAll and HideHrTooltipInfo leave
        /// that window alone. The up event clears the flag and, if the 20-second timer fired while
        /// the button was held, runs the hide that was skipped then.
        /// </summary>
        private void ShareBtnTouchEvent(Evtero.Events.AbstractTouchEvent t, ref bool isBtnTouched)
        {
            if (t is Evtero.Events.LongTouchEvent)
            {
                t.Accept();
            }
            else if (t is Evtero.Events.TouchEvent)
                isBtnTouched = true;
            else if (t is Evtero.Events.UpEvent)
            {
                isBtnTouched = false;
                if (_isTimerElapsed)
                    HideAll();
            }
        }

        /// <summary>
        /// Write-only property. A non-null value is added as a further child, so setting two scenes
        /// in a row keeps both. Null destroys every child of the container, not just the last one
        /// added.
        /// </summary>
        public BottomCoinsAnimationScene CoinsAnimation
        {
            set
            {
                if (value != null)
                {
                    _coinsAnimationContainer.AddChild(value);
                }
                else
                {
                    _coinsAnimationContainer.RemoveAllChildren(ComponentRemoveMode.Destroy);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The multiplier is formatted into a localized pattern and written to the front and back
        /// labels, and then the indicator is shown.
        /// </summary>
        public void ShowBoosterInfo(double multiplier)
        {
            var text = String.Format(AppResources.Panel_Bottom_WhiteWedgeX, multiplier.ToCommaSeparatedStringWithFractional());
            _extraWhiteWedgeTxt.Text = text;
            _extraWhiteWedgeTxtBack.Text = text;
            ExtrasUIIndication_ShowElement();
        }

        /// <summary>
        /// The caller supplies the text already formatted. This only updates the labels and does
        /// not show the indicator.
        /// </summary>
        public void UpdateBoosterTimer(string text)
        {
            _extraTimeTxt.Text = text;
            _extraTimeTxtBack.Text = text;
        }

        public void HideBoosterInfo()
        {
            ExtrasUIIndication_HideElement();
        }

        /// <summary>
        /// _isBoostMe is set before anything else because ChangeVisualState reads it to choose the
        /// WWB fade events for later transitions.
        /// </summary>
        public void ShowBoostMe(bool isMegaBonus)
        {
            _isBoostMe = true;

            CollectBtn1_Up2();

            SetProgressBarVisibility(true, isMegaBonus);
        }

        /// <summary>
        /// Reverses ShowBoostMe: clears the flag, puts the collect button back to "up" and hides
        /// the progress bar through the same state check.
        /// </summary>
        public void HideBoostMe(bool isMegaBonus)
        {
            _isBoostMe = false;

            CollectBtn1_Up();

            SetProgressBarVisibility(false, isMegaBonus);
        }

        /// <summary>
        /// Acts only when the center button is showing a Timer* or LottoDays* state; in any other
        /// state nothing is posted and the label keeps its text. Before checking, it reads the
        /// first active state's id, so it assumes the center button has an active state.
        /// </summary>
        private void SetProgressBarVisibility(bool isVisible, bool isMegaBonus)
        {
            var currentState = _centerBtn.StateMachine.ActiveStates.FirstOrDefault()
                    .Id;
            var post = string.Empty;
            var text = isMegaBonus ? AppResources.Panel_Bottom_MegaBonusIn : AppResources.Panel_Bottom_SpecialBonusIn;
            if (currentState.String.StartsWith("Timer"))
            {
                // Example: when showing during a timer state, the pattern gets AppResources.To,
                // giving a name such as "TimerShowFadeIn" + To + "BoostMe". That name is posted as
                // a state-machine event, so those resources must yield names the machine defines.
                post = "TimerShowFadeIn{0}BoostMe";
            }
            else if (currentState.String.StartsWith("LottoDays"))
            {
                post = "LottoDaysFadeIn{0}BoostMe";
                // In the lotto-days state the label always gets the lotto text, whatever
                // isMegaBonus says.
                text = AppResources.Panel_Bottom_LottoBonusIn;
            }
            if (!String.IsNullOrEmpty(post))
            {
                post = String.Format(post, isVisible ? AppResources.To : AppResources.From);
                _centerBtn.PostStateMachineEvent(post);
                _freeCoinsText.Text = text;
            }
        }

        public void ShowBonanzaGiveYourMore(double multiplier, bool isTwoWhiteWedgesEnabled)
        {
            if (isTwoWhiteWedgesEnabled)
            {
                HrTooltipIntro_ShowBoostersToday();
            }
            else
            {
                HrTooltipIntro_ShowBoostersGive();
            }

            _hrTooltipIntroLine1Txt.Text = String.Format(AppResources.Panel_Bottom_TheWhiteWedgeIsX,
                multiplier.ToCommaSeparatedStringWithFractional());
            _touchHook.Add();
        }

        public void ShowBoostmeTooltip(double multiplier)
        {
            HrTooltipIntro_ShowBoostMe();
            _hrTooltipIntroLine1Txt.Text = String.Format(AppResources.Panel_Bottom_BoostMeTo,
                GetBonanzaBoostMeMultiplierText(multiplier));
            _touchHook.Add();
        }

        /// <summary>
        /// Compares within 0.0001 so that floating-point noise still matches. For example, 2.0
        /// returns the Double text in upper case, 3.00005 returns the Triple text in lower case,
        /// and 1.5 falls through to the generic Panel_Bottom_X pattern.
        /// </summary>
        private string GetBonanzaBoostMeMultiplierText(double multiplier)
        {
            if (Math.Abs(multiplier - 2d) < 0.0001)
            {
                return AppResources.Double.ToUpperInvariant();
            }
            if (Math.Abs(multiplier - 3d) < 0.0001)
            {
                return AppResources.Triple.ToLowerInvariant();
            }
            return String.Format(AppResources.Panel_Bottom_X, multiplier.ToCommaSeparatedStringWithFractional());
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event starts with an empty handler, so the panel can raise it without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event Action OpenTournaments = () => { };

        public event Action SocialButtonClicked = () => { };

        public event Action BonusClicked = () => { };

        public event Action LottoTimerClicked = () => { };

        public event Action HourlyBonusAnimationFinished = () => { };

        public event Action HrPowerBtnClicked = () => { };
        public event Action OnHrTooltipInfoShareBtnClicked = () => { };
        public event Action OnJumboWindowShareBtnClicked = () => { };
        public event Action OnSpeciailWindowShareBtnClicked = () => { };
        public event Action OnTwoWhiteWedgesTooltipShareClicked = () => { };

        /// <summary>
        /// Raised at the end of every HideAll, including hides caused by the timer or by a
        /// share-button release.
        /// </summary>
        public event Action TouchHookCancelled = () => { };

        private void HandleGiftClick()
        {
            SocialButtonClicked();
        }

        /// <summary>
        /// Unsubscribes from the touch hook so a later cancel on that hook does not call HideAll on
        /// a disposed panel. The null check covers panels that never received a hook.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_touchHook != null)
                    _touchHook.Canceled -= HideAll;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region State Machines

        #region HrTooltipIntro

        #region Events

        /// <summary>
        /// Every method below posts one named ParamEvent to one object's state machine. The strings
        /// must match the event names defined in the scene, since nothing here checks them.
        /// </summary>
        public void HrTooltipIntro_ShowBoostMe()
        {
            _hrTooltipIntro.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBoostMe"));
        }

        public void HrTooltipIntro_ShowEmpty()
        {
            _hrTooltipIntro.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        }

        public void HrTooltipIntro_ShowElement()
        {
            _hrTooltipIntro.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void HrTooltipIntro_ShowGetBonusFaster()
        {
            _hrTooltipIntro.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGetBonusFaster"));
        }

        public void HrTooltipIntro_ShowBoostersToday()
        {
            _hrTooltipIntro.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBoostersToday"));
        }

        public void HrTooltipIntro_ShowBoostersGive()
        {
            _hrTooltipIntro.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBoostersGive"));
        }

        #endregion

        #endregion

        #region ExtrasUIIndication

        #region Events

        public void ExtrasUIIndication_ShowElement()
        {
            _extrasUIIndication.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void ExtrasUIIndication_HideElement()
        {
            _extrasUIIndication.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        #endregion

        #endregion

        #region SpeciailWindow

        #region Events

        /// <summary>
        /// This window and several others use lower-case snake_case event names, unlike the
        /// PascalCase names used elsewhere; each string must be kept exactly as the scene defines
        /// it.
        /// </summary>
        public void SpeciailWindow_Default()
        {
            _speciailWindow.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void SpeciailWindow_WindowSpecialShare()
        {
            _speciailWindow.StateMachine.PostEvent(new ParamEvent<FastString>("window_special_share"));
        }

        public void SpeciailWindow_WindowSpecial()
        {
            _speciailWindow.StateMachine.PostEvent(new ParamEvent<FastString>("window_special"));
        }

        #endregion

        #endregion

        #region JumboWindow

        #region Events

        public void JumboWindow_Default()
        {
            _jumboWindow.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void JumboWindow_JumboWindow()
        {
            _jumboWindow.StateMachine.PostEvent(new ParamEvent<FastString>("jumbo_window"));
        }

        public void JumboWindow_JumboFreeSpinsShare()
        {
            _jumboWindow.StateMachine.PostEvent(new ParamEvent<FastString>("jumbo_free_spins_share"));
        }

        public void JumboWindow_JumboWindowShare()
        {
            _jumboWindow.StateMachine.PostEvent(new ParamEvent<FastString>("jumbo_window_share"));
        }

        public void JumboWindow_JumboFreeCoinsShare()
        {
            _jumboWindow.StateMachine.PostEvent(new ParamEvent<FastString>("jumbo_free_coins_share"));
        }

        #endregion

        #endregion

        #region HrTooltipInfo

        #region Events

        /// <summary>
        /// HrTooltipInfo variants. ShowEmpty is the hidden state that HideAll and HideHrTooltipInfo
        /// return to.
        /// </summary>
        public void HrTooltipInfo_X2()
        {
            _hrTooltipInfo.StateMachine.PostEvent(new ParamEvent<FastString>("X2"));
        }

        public void HrTooltipInfo_Turbo()
        {
            _hrTooltipInfo.StateMachine.PostEvent(new ParamEvent<FastString>("Turbo"));
        }

        public void HrTooltipInfo_ShowElement()
        {
            _hrTooltipInfo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void HrTooltipInfo_TurboSpecialBonusShare()
        {
            _hrTooltipInfo.StateMachine.PostEvent(new ParamEvent<FastString>("Turbo_special_bonus_share"));
        }

        public void HrTooltipInfo_ShowEmpty()
        {
            _hrTooltipInfo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        }

        #endregion

        #endregion

        #region HrPower

        #region Events

        /// <summary>
        /// The constructor sends Hide here. No method in this class sends the other power states,
        /// so callers choose them.
        /// </summary>
        public void HrPower_1()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("1"));
        }

        public void HrPower_Turbo()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("Turbo"));
        }

        public void HrPower_3hr()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("3hr"));
        }

        public void HrPower_Hide()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("Hide"));
        }

        public void HrPower_3hrDisabled()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("3hr_disabled"));
        }

        public void HrPower_TwoWhiteWedges()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("TwoWhiteWedges"));
        }

        public void HrPower_X2()
        {
            _hrPower.StateMachine.PostEvent(new ParamEvent<FastString>("X2"));
        }

        #endregion

        #endregion

        #region SpeciaGifts

        #region Events

        public void SpeciaGifts_Default()
        {
            _speciaGifts.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void SpeciaGifts_Gifts()
        {
            _speciaGifts.StateMachine.PostEvent(new ParamEvent<FastString>("gifts"));
        }

        public void SpeciaGifts_Coins()
        {
            _speciaGifts.StateMachine.PostEvent(new ParamEvent<FastString>("coins"));
        }

        public void SpeciaGifts_Open()
        {
            _speciaGifts.StateMachine.PostEvent(new ParamEvent<FastString>("open"));
        }

        public void SpeciaGifts_Spins()
        {
            _speciaGifts.StateMachine.PostEvent(new ParamEvent<FastString>("spins"));
        }

        #endregion

        #endregion

        #region TwoWhiteWedgesTooltip

        #region Events

        public void TwoWhiteWedgesTooltip_Default()
        {
            _twoWhiteWedgesTooltip.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void TwoWhiteWedgesTooltip_TwoWhiteWedgesShare()
        {
            _twoWhiteWedgesTooltip.StateMachine.PostEvent(new ParamEvent<FastString>("two_white_wedges_share"));
        }

        public void TwoWhiteWedgesTooltip_TwoWhiteWedges()
        {
            _twoWhiteWedgesTooltip.StateMachine.PostEvent(new ParamEvent<FastString>("two_white_wedges"));
        }

        #endregion

        #endregion

        #region SpecialTournament

        #region Events

        public void SpecialTournament_Default()
        {
            _specialTournament.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void SpecialTournament_Special()
        {
            _specialTournament.StateMachine.PostEvent(new ParamEvent<FastString>("special"));
        }

        #endregion

        #endregion

        #region Ribbon

        #region Events

        public void Ribbon_ShowElement()
        {
            _ribbon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }

        public void Ribbon_HideElement()
        {
            _ribbon.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        #endregion

        #endregion

        #region CenterBtn

        #region Events

        /// <summary>
        /// Names that start with Timer, LottoDays, Lotto, FreeCoins or MegaBonus are matched by
        /// prefix in ChangeVisualState and SetProgressBarVisibility. A renamed state that loses its
        /// prefix would no longer be faded out.
        /// </summary>
        public void CenterBtn_LottoDaysFadeInWWB()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysFadeInWWB"));
        }

        public void CenterBtn_FreeCoinsShowFadeIn()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("FreeCoinsShowFadeIn"));
        }

        public void CenterBtn_LottoDaysFadeOutWWB()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysFadeOutWWB"));
        }

        public void CenterBtn_Empty()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("Empty"));
        }

        public void CenterBtn_FreeCoinsShowFadeOut()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("FreeCoinsShowFadeOut"));
        }

        public void CenterBtn_TimerShowFadeInFromBoostMe()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerShowFadeInFromBoostMe"));
        }

        public void CenterBtn_LottoDaysFadeInFromBoostMe()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysFadeInFromBoostMe"));
        }

        public void CenterBtn_MegaBonusShowFadeOut()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("MegaBonusShowFadeOut"));
        }

        public void CenterBtn_LottoDaysToTimerWWB()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysToTimerWWB"));
        }

        public void CenterBtn_LottoDaysFadeOut()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysFadeOut"));
        }

        public void CenterBtn_TimerShowFadeIn()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerShowFadeIn"));
        }

        public void CenterBtn_LottoDaysFadeInToBoostMe()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysFadeInToBoostMe"));
        }

        public void CenterBtn_LottoDaysToTimer()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysToTimer"));
        }

        public void CenterBtn_TimerShowFadeOut()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerShowFadeOut"));
        }

        public void CenterBtn_LottoFadeOut()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoFadeOut"));
        }

        public void CenterBtn_MegaBonusShowFadeIn()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("MegaBonusShowFadeIn"));
        }

        public void CenterBtn_LottoDaysFadeIn()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoDaysFadeIn"));
        }

        public void CenterBtn_TimerShowFadeOutWWB()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerShowFadeOutWWB"));
        }

        public void CenterBtn_FreeCoinsStarted()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("FreeCoinsStarted"));
        }

        public void CenterBtn_TimerToLottoDaysWWB()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerToLottoDaysWWB"));
        }

        public void CenterBtn_TimerShowFadeInToBoostMe()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerShowFadeInToBoostMe"));
        }

        public void CenterBtn_TimerToLottoDays()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerToLottoDays"));
        }

        public void CenterBtn_LottoFadeIn()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("LottoFadeIn"));
        }

        public void CenterBtn_TimerShowFadeInWWB()
        {
            _centerBtn.StateMachine.PostEvent(new ParamEvent<FastString>("TimerShowFadeInWWB"));
        }

        #endregion

        #endregion

        #region GreenLine

        #region Events

        /// <summary>
        /// SetTimerState chooses among these from its counter (0–5), or always uses four parts for
        /// the lotto bonus.
        /// </summary>
        public void GreenLine_Show2Parts()
        {
            _greenLine.StateMachine.PostEvent(new ParamEvent<FastString>("Show2Parts"));
        }

        public void GreenLine_Show4Parts()
        {
            _greenLine.StateMachine.PostEvent(new ParamEvent<FastString>("Show4Parts"));
        }

        public void GreenLine_Show1Part()
        {
            _greenLine.StateMachine.PostEvent(new ParamEvent<FastString>("Show1Part"));
        }

        public void GreenLine_Show3Parts()
        {
            _greenLine.StateMachine.PostEvent(new ParamEvent<FastString>("Show3Parts"));
        }

        public void GreenLine_Show0Parts()
        {
            _greenLine.StateMachine.PostEvent(new ParamEvent<FastString>("Show0Parts"));
        }

        public void GreenLine_Show5Parts()
        {
            _greenLine.StateMachine.PostEvent(new ParamEvent<FastString>("Show5Parts"));
        }

        #endregion

        #endregion

        #region LottoProgressContainer

        #region Events

        /// <summary>
        /// ChangeVisualState chooses among these from daysToLotto (0–3).
        /// </summary>
        public void LottoProgressContainer_Show2Days()
        {
            _lottoProgressContainer.StateMachine.PostEvent(new ParamEvent<FastString>("Show2Days"));
        }

        public void LottoProgressContainer_Show3Days()
        {
            _lottoProgressContainer.StateMachine.PostEvent(new ParamEvent<FastString>("Show3Days"));
        }

        public void LottoProgressContainer_Show0Days()
        {
            _lottoProgressContainer.StateMachine.PostEvent(new ParamEvent<FastString>("Show0Days"));
        }

        public void LottoProgressContainer_Show1Day()
        {
            _lottoProgressContainer.StateMachine.PostEvent(new ParamEvent<FastString>("Show1Day"));
        }

        #endregion

        #endregion

        #region CollectBtn1

        #region Events

        /// <summary>
        /// ShowBoostMe sends up2 and HideBoostMe sends up.
        /// </summary>
        public void CollectBtn1_Up2()
        {
            _collectBtn1.StateMachine.PostEvent(new ParamEvent<FastString>("up2"));
        }

        public void CollectBtn1_Up()
        {
            _collectBtn1.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }

        #endregion

        #endregion

        #region Notification

        #region Events

        /// <summary>
        /// UpdateGiftCounter chooses small or large by whether the total count is below 10.
        /// </summary>
        public void Notification_ShowSmall()
        {
            _notification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmall"));
        }

        public void Notification_HideNotification()
        {
            _notification.StateMachine.PostEvent(new ParamEvent<FastString>("HideNotification"));
        }

        public void Notification_ShowLarge()
        {
            _notification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLarge"));
        }

        #endregion

        #endregion

        #region Special

        #region Events

        /// <summary>
        /// The small or large variant follows the notification size, and it is hidden whenever
        /// there are no bonuses.
        /// </summary>
        public void Special_ShowSmallSpecial()
        {
            _special.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmallSpecial"));
        }

        public void Special_HideSpecial()
        {
            _special.StateMachine.PostEvent(new ParamEvent<FastString>("HideSpecial"));
        }

        public void Special_ShowLargeSpecial()
        {
            _special.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLargeSpecial"));
        }

        #endregion

        #endregion

        #region Shining

        #region Events

        public void Shining_ShowOneAnimation()
        {
            _shining.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOneAnimation"));
        }

        public void Shining_ShowTwoAnimations()
        {
            _shining.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoAnimations"));
        }

        #endregion

        #endregion

        #region LeftBtn

        #region Events

        /// <summary>
        /// These post "up" and "dis" to the left button; its click is wired to OpenTournaments in
        /// the constructor.
        /// </summary>
        public void LeftBtn_ShowUnderMaintenance()
        {
            _leftBtn.StateMachine.PostEvent(new ParamEvent<FastString>("ShowUnderMaintenance"));
        }

        public void LeftBtn_Up()
        {
            _leftBtn.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
        }

        public void LeftBtn_Dis()
        {
            _leftBtn.StateMachine.PostEvent(new ParamEvent<FastString>("dis"));
        }

        #endregion

        #endregion

        #endregion

        #region Overrides of UIControl

        /// <summary>
        /// Top-level objects are found from the root first, and their children are searched only
        /// inside them afterwards. That order matters, and it is why the same id (Line1Txt,
        /// ShareBt) gives a different object in each window. The base call comes last, after every
        /// field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _hrTooltipIntro = _sceneObject.FindById<SceneObject>(FastString.Make("HrTooltipIntro"));
            _extrasUIIndication = _sceneObject.FindById<SceneObject>(FastString.Make("ExtrasUIIndication"));
            _speciailWindow = _sceneObject.FindById<SceneObject>(FastString.Make("SpeciailWindow"));
            _jumboWindow = _sceneObject.FindById<SceneObject>(FastString.Make("JumboWindow"));
            _hrTooltipInfo = _sceneObject.FindById<SceneObject>(FastString.Make("HrTooltipInfo"));
            _hrPower = _sceneObject.FindById<Button>(FastString.Make("HrPower"));
            _speciaGifts = _sceneObject.FindById<SceneObject>(FastString.Make("SpeciaGifts"));
            _twoWhiteWedgesTooltip = _sceneObject.FindById<SceneObject>(FastString.Make("TwoWhiteWedgesTooltip"));
            _specialTournament = _sceneObject.FindById<SceneObject>(FastString.Make("SpecialTournament"));
            _ribbon = _sceneObject.FindById<SceneObject>(FastString.Make("Ribbon"));
            _centerBtn = _sceneObject.FindById<SceneObject>(FastString.Make("CenterBtn"));
            _notification = _sceneObject.FindById<SceneObject>(FastString.Make("Notification"));
            _shining = _sceneObject.FindById<SceneObject>(FastString.Make("Shining"));
            _rightBtn = _sceneObject.FindById<Button>(FastString.Make("RightBtn"));
            _leftBtn = _sceneObject.FindById<Button>(FastString.Make("LeftBtn"));
            _line6Txt = _hrTooltipIntro.FindById<TextSceneObject>(FastString.Make("Line6Txt"));
            _line5Txt = _hrTooltipIntro.FindById<TextSceneObject>(FastString.Make("Line5Txt"));
            _getItNowBatton = _hrTooltipIntro.FindById<Button>(FastString.Make("GetItNowBatton"));
            _extraTimeTxt = _extrasUIIndication.FindById<TextSceneObject>(FastString.Make("ExtraTimeTxt"));
            _extraTimeTxtBack = _extrasUIIndication.FindById<TextSceneObject>(FastString.Make("ExtraTimeTxtBack"));
            _extraWhiteWedgeTxt = _extrasUIIndication.FindById<TextSceneObject>(FastString.Make("ExtraWhiteWedgeTxt"));
            _extraWhiteWedgeTxtBack =
                _extrasUIIndication.FindById<TextSceneObject>(FastString.Make("ExtraWhiteWedgeTxtBack"));
            _extraMegaBonusTxt = _extrasUIIndication.FindById<TextSceneObject>(FastString.Make("ExtraMegaBonusTxt"));
            _extraMegaBonusTxtBack =
                _extrasUIIndication.FindById<TextSceneObject>(FastString.Make("ExtraMegaBonusTxtBack"));
            _freeCoinsTextLottoBonus = _centerBtn.FindById<TextSceneObject>(FastString.Make("FreeCoinsTextLottoBonus"));
            _collectText = _centerBtn.FindById<TextSceneObject>(FastString.Make("CollectText"));
            _freeCoinsText = _centerBtn.FindById<TextSceneObject>(FastString.Make("FreeCoinsText"));
            _daysNumberTxt = _centerBtn.FindById<TextSceneObject>(FastString.Make("DaysNumberTxt"));
            _greenLine = _centerBtn.FindById<SceneObject>(FastString.Make("GreenLine"));
            _coinsAnimationContainer = _centerBtn.FindById<SceneObject>(FastString.Make("CoinsAnimationContainer"));
            _lottoProgressContainer = _centerBtn.FindById<SceneObject>(FastString.Make("LottoProgressContainer"));
            _timeText = _centerBtn.FindById<TextSceneObject>(FastString.Make("TimeText"));
            _collectBtn1 = _centerBtn.FindById<Button>(FastString.Make("CollectBtn1"));
            _special = _notification.FindById<SceneObject>(FastString.Make("special"));
            _notificationText = _notification.FindById<TextSceneObject>(FastString.Make("NotificationText"));
            _hrTooltipIntroLine4Txt = _hrTooltipIntro.FindAllById<TextSceneObject>(FastString.Make("Line4Txt"));
            _hrTooltipInfoLine4Txt = _hrTooltipInfo.FindById<TextSceneObject>(FastString.Make("Line4Txt"));
            _hrTooltipIntroLine3Txt = _hrTooltipIntro.FindById<MultilineTextSceneObject>(FastString.Make("Line3Txt"));
            _hrTooltipInfoLine3Txt = _hrTooltipInfo.FindAllById<TextSceneObject>(FastString.Make("Line3Txt"));
            _hrTooltipIntroLine2Txt = _hrTooltipIntro.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _speciailWindowLine2Txt = _speciailWindow.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _jumboWindowLine2Txt = _jumboWindow.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _hrTooltipInfoLine2Txt = _hrTooltipInfo.FindAllById<TextSceneObject>(FastString.Make("Line2Txt"));
            _twoWhiteWedgesTooltipLine2Txt =
                _twoWhiteWedgesTooltip.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _hrTooltipIntroLine1Txt = _hrTooltipIntro.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _speciailWindowLine1Txt =
                _speciailWindow.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _jumboWindowLine1Txt =
                _jumboWindow.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _hrTooltipInfoLine1Txt = _hrTooltipInfo.FindAllById<TextSceneObject>(FastString.Make("Line1Txt"));
            _twoWhiteWedgesTooltipLine1Txt =
                _twoWhiteWedgesTooltip.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _speciailWindowShareBt =
                _speciailWindow.FindById<Button>(FastString.Make("ShareBt"));
            _jumboWindowShareBt =
                _jumboWindow.FindById<Button>(FastString.Make("ShareBt"));
            _hrTooltipInfoShareBt = _hrTooltipInfo.FindById<Button>(FastString.Make("ShareBt"));
            _twoWhiteWedgesTooltipShareBt =
                _twoWhiteWedgesTooltip.FindById<Button>(FastString.Make("ShareBt"));
            _btnName = _getItNowBatton.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }

        /// <summary>
        /// Shows gifts and bonuses as one badge. Example: 3 gifts plus 2 bonuses gives 5, which is
        /// below 10, so the small badge and small special marker show with text "5". 12 gifts and 0
        /// bonuses gives the large badge with the special marker hidden. A total of 0 hides both,
        /// clears the text and returns early. A negative total falls into the small branch.
        /// </summary>
        public void UpdateGiftCounter(int giftsCount, int bonusesCount=0)
        {
            var count = giftsCount + bonusesCount;
            if (count== 0)
            {
                Notification_HideNotification();
                Special_HideSpecial();
                _notificationText.Text = String.Empty;
                return;
            }
            if (count < 10)
            {
                Notification_ShowSmall();
                if (bonusesCount > 0)
                {
                    Special_ShowSmallSpecial();    
                }
                
            }
            else
            {
                Notification_ShowLarge();
                if (bonusesCount > 0)
                {
                    Special_ShowLargeSpecial();    
                }
                
            }
            if (bonusesCount == 0)
            {
                Special_HideSpecial();    
            }

            _notificationText.Text = count.ToCommaSeparatedString();
        }

        /// <summary>
        /// The custom format shows only the hours part (0–23), so days are dropped: a span of 1 day
        /// 2 hours displays as "02:00:00".
        /// </summary>
        public void UpdateBonusTimer(TimeSpan timeSpan)
        {
            _timeText.Text = timeSpan.ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// Posts through the object's PostStateMachineEvent helper rather than through
        /// StateMachine.PostEvent as CenterBtn_Empty does.
        /// </summary>
        public void Empty()
        {
            _centerBtn.PostStateMachineEvent("Empty");
        }

        /// <summary>
        /// Stops any lotto-days loop, then fades to the matching collect state. Bonus types other
        /// than the three listed return a completed task and leave the display unchanged.
        /// </summary>
        public Task SetBonusReady(BonusType bonusType)
        {
            _cts.Cancel();
            BonusVisualState nextState;
            switch (bonusType)
            {
                case BonusType.FreeCoins:
                    nextState = BonusVisualState.FreeCoins;
                    break;
                case BonusType.MegaBonus:
                    nextState = BonusVisualState.MegaBonus; 
                    break;
                case BonusType.LottoBonus:
                    nextState = BonusVisualState.LottoBonus;
                    break;
                default:
                    return TaskUtils.CompletedTask;
            }
            return ChangeVisualState(nextState, bonusType, 0);
        }

        /// <summary>
        /// async void, so callers can't await it or catch its exceptions. The fade is started
        /// without awaiting so the green-line event is posted while it runs. For non-lotto bonuses
        /// a counter outside 0–5 posts no green-line event.
        /// </summary>
        public async void SetTimerState(BonusType bonusType, int counter, int lottoConsecutiveDay)
        {
            _cts.Cancel();
            var changeStateTask = ChangeVisualState(BonusVisualState.Timer, bonusType, 0);
            if (bonusType == BonusType.LottoBonus)
            {
                GreenLine_Show4Parts();
            }
            else
            {
                switch (counter)
                {
                    case 0:
                        GreenLine_Show0Parts();
                        break;
                    case 1:
                        GreenLine_Show1Part();
                        break;
                    case 2:
                        GreenLine_Show2Parts();
                        break;
                    case 3:
                        GreenLine_Show3Parts();
                        break;
                    case 4:
                        GreenLine_Show4Parts();
                        break;
                    case 5:
                        GreenLine_Show5Parts();
                        break;
                }
            }
            // The lotto loop starts only after the fade-in and its 1.5 s wait have finished.
            await changeStateTask;

            // Example: lottoConsecutiveDay 1 gives 4 - 1 = 3 days to lotto, and day 3 gives 1.
            // Days outside 1–3, or a lotto bonus, start no loop, so the plain timer stays.
            if (bonusType != BonusType.LottoBonus && (1 <= lottoConsecutiveDay && lottoConsecutiveDay <= 3))
            {
                // The token is read only after the await above, not at the moment this method was
                // called.
                var cancellationToken = _cts.Token;
                RunTimerWithLottoDays(bonusType, 4 - lottoConsecutiveDay, cancellationToken);            
            }
        }
 
        /// <summary>
        /// Shows the timer for 5 s, switches to the lotto-days display for 3 s, then switches back,
        /// and repeats until cancelled. Each ChangeVisualState adds its own fade plus 1.5 s, so one
        /// cycle takes at least 5 + 1.5 + 3 + 1.5 = 11 s. The visual-state changes take no token,
        /// so a cancel during a fade is noticed at the next check.
        /// </summary>
        private async void RunTimerWithLottoDays(BonusType bonusType, int daysToLotto,
            CancellationToken token)
        {
            try
            {
                while (true)
                {
                    token.ThrowIfCancellationRequested();
                    await GameTimer.Wait(5000, token, FramePulse);

                    token.ThrowIfCancellationRequested();
                    await ChangeVisualState(BonusVisualState.LottoTimer, bonusType, daysToLotto);

                    token.ThrowIfCancellationRequested();
                    await GameTimer.Wait(3000, token, FramePulse);

                    token.ThrowIfCancellationRequested();
                    await ChangeVisualState(BonusVisualState.Timer, bonusType, 0);
                }
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Records the target state first, so a collect click during the fade is routed by the new
        /// state. Then it fades out the current state, fades in the target, and waits a further 1.5
        /// s so that awaiting callers resume after the fade-in.
        /// </summary>
        private async Task ChangeVisualState(BonusVisualState nextState, BonusType bonusType, int daysToLotto)
        {
            _currentBonusVisualState = nextState;
            var currentState = _centerBtn.StateMachine.ActiveStates.FirstOrDefault()
                    .Id;
            var post = string.Empty;
            // LottoDays is tested before the shorter Lotto prefix because every "LottoDays..." id
            // also starts with "Lotto".
            if (currentState.String.StartsWith("FreeCoins"))
            {
                post = "FreeCoinsShowFadeOut";
            }
            else if (currentState.String.StartsWith("MegaBonus"))
            {
                post = "MegaBonusShowFadeOut";
            }
            else if (currentState.String.StartsWith("Timer"))
            {
                // The WWB suffix is added when boost-me is active or the current state is already
                // a WWB variant. For example, "TimerShowFadeInWWB" fades out with
                // "TimerShowFadeOutWWB".
                post = String.Format("TimerShowFadeOut{0}", _isBoostMe || currentState.String.EndsWith("WWB") ? "WWB" : string.Empty);
            }
            else if (currentState.String.StartsWith("LottoDays"))
            {
                post = String.Format("LottoDaysFadeOut{0}", _isBoostMe || currentState.String.EndsWith("WWB") ? "WWB" : string.Empty);
            }
            else if (currentState.String.StartsWith("Lotto"))
            {
                post = "LottoFadeOut";
            }
            await _centerBtn.PostStateMachineEventAsync(post);
            switch (nextState)
            {
                case BonusVisualState.FreeCoins:
                    _collectText.Text = AppResources.Panels_Bottom_scene_collectText_CollectSpecialBonus;
                    CenterBtn_FreeCoinsShowFadeIn();
                    break;
                case BonusVisualState.MegaBonus:
                    _collectText.Text = AppResources.Panels_Bottom_scene_collectText_CollectMegaBonus;
                    CenterBtn_MegaBonusShowFadeIn();
                    break;
                case BonusVisualState.LottoBonus:
                    _collectText.Text = AppResources.Bottom_line_CollectLotoBonus;
                    CenterBtn_LottoFadeIn();
                    break;
                case BonusVisualState.Timer:
                    // The boost-me flag picks the WWB fade-in, matching the suffix rule used for
                    // fade-out above.
                    if (_isBoostMe)
                    {
                        CenterBtn_TimerShowFadeInWWB();
                    }
                    else
                    {
                        CenterBtn_TimerShowFadeIn();
                    }

                    // The label names which bonus the countdown leads to; bonus types not listed
                    // keep whatever text was there.
                    switch (bonusType)
                    {
                        case BonusType.FreeCoins:
                            _freeCoinsText.Text = AppResources.Panels_Bottom_scene_freeCoinsText_SpecialBonusIn;
                            break;
                        case BonusType.MegaBonus:
                            _freeCoinsText.Text = AppResources.Panels_Bottom_scene_freeCoinsText_MegaBonusIn;    
                            break;
                        case BonusType.LottoBonus:
                            _freeCoinsText.Text = AppResources.Bottom_line_LottoBonusIn;
                            break;
                    }
                    break;
                case BonusVisualState.LottoTimer:
                    _freeCoinsText.Text = AppResources.Bottom_line_LottoBonusIn;
                    // The suffix argument is empty for exactly 1 day and "S" otherwise; for
                    // example, 2 days formats the pattern with 2 and "S".
                    _daysNumberTxt.Text = string.Format(AppResources.Bottom_line_LottoBonusInDays, daysToLotto, daysToLotto == 1
                            ? string.Empty
                            : "S");
                        if (_isBoostMe)
                        {
                            CenterBtn_LottoDaysFadeInWWB();
                        }
                        else
                        {
                            CenterBtn_LottoDaysFadeIn();
                        }
                        // Values outside 0–3 leave the progress container unchanged.
                        switch (daysToLotto)
                        {
                            case 0:
                                LottoProgressContainer_Show0Days();
                                break;
                            case 1:
                                LottoProgressContainer_Show1Day();
                                break;
                            case 2:
                                LottoProgressContainer_Show2Days();
                                break;
                            case 3:
                                LottoProgressContainer_Show3Days();
                                break;
                        }
                    break;
            }
            await GameTimer.Wait(1500, framePulse: FramePulse);
        }

        /// <summary>
        /// Fire-and-forget: posts FreeCoinsStarted, waits 3 s, then raises
        /// HourlyBonusAnimationFinished. Calling it again before that starts a second, independent
        /// wait.
        /// </summary>
        public async void AnimateBonusCollection()
        {
            CenterBtn_FreeCoinsStarted();
            await GameTimer.Wait(3000, framePulse: FramePulse);
            HourlyBonusAnimationFinished();
        }

        /// <summary>
        /// Holds the enum's default value until the first ChangeVisualState, and is read by the
        /// collect-button click handler.
        /// </summary>
        private BonusVisualState _currentBonusVisualState;
        #endregion

        #region ShowHideMethods

        public void EnableHrPowerButton(bool enabled)
        {
            _hrPower.IsTouchable = enabled;
        }
        /// <summary>
        /// Unlike the other Show methods, this one checks _touchHook for null. The share variant
        /// hands the share button to Add, and the text is set after the state event has been
        /// posted.
        /// </summary>
        public void ShowJumboWindow(bool isShareBtnEnabel, string text)
        {
            if (isShareBtnEnabel)
            {
                JumboWindow_JumboWindowShare();
                if (_touchHook != null)
                {
                    _touchHook.Add(_jumboWindowShareBt);
                }
            }
            else
            {
                JumboWindow_JumboWindow();
                if (_touchHook != null)
                    _touchHook.Add();
            }
            _jumboWindowLine1Txt.Text = text;
        }

        /// <summary>
        /// Needs SetTouchHook to have been called. The share variant hands its button to the hook,
        /// and the plain variant calls Add with no argument.
        /// </summary>
        public void ShowSpeciailWindow(bool isShowShareBrn)
        {
            if (isShowShareBrn)
            {
                SpeciailWindow_WindowSpecialShare();
                _touchHook.Add(_speciailWindowShareBt);
            }
            else
            {
                SpeciailWindow_WindowSpecial();
                _touchHook.Add();
            }
        }

        /// <summary>
        /// The only Show method that calls HideAll first. That removes the hook registration and
        /// raises TouchHookCancelled before the X2 tooltip is shown and registered again.
        /// </summary>
        public void ShowHrTooltipInfo_X2()
        {
            HideAll();
            HrTooltipInfo_X2();
            _touchHook.Add();
        }

        public void ShowHrTooltipInfo_Turbo(bool isShareBtnShow)
        {
            if (isShareBtnShow)
            {
                HrTooltipInfo_TurboSpecialBonusShare();
                _touchHook.Add(_hrTooltipInfoShareBt);
            }
            else
            {
                HrTooltipInfo_Turbo();
                _touchHook.Add();
            }
        }

        public void ShowTwoWhiteWedges(bool isShareBtnShow)
        {
            if (isShareBtnShow)
            {
                TwoWhiteWedgesTooltip_TwoWhiteWedgesShare();
                _touchHook.Add(_twoWhiteWedgesTooltipShareBt);
            }
            else
            {
                TwoWhiteWedgesTooltip_TwoWhiteWedges();
                _touchHook.Add();
            }
        }

        public void ShowHrTooltipInfo_ShowElement()
        {
            HrTooltipInfo_ShowElement();
            _touchHook.Add();
        }

        /// <summary>
        /// Leaves the tooltip open while its share button is held down.
        /// </summary>
        public void HideHrTooltipInfo()
        {
            if (!_hrTooltipInfoShareBtnTouched)
            {
                HrTooltipInfo_ShowEmpty();
            }
        }

        public void ShowHrTooltipIntro_ShowElement()
        {
            HrTooltipIntro_ShowElement();
            _touchHook.Add();
        }

        /// <summary>
        /// Resets every popup. The intro has no share flag, so it is always cleared, while the
        /// other four are skipped while their share button is held. TouchHookCancelled is raised
        /// every time, whichever path called this.
        /// </summary>
        public void HideAll()
        {
            if (_touchHook != null)
                _touchHook.Remove();
            HrTooltipIntro_ShowEmpty();
            if (!_speciailWindowShareBtnTouched)
                SpeciailWindow_Default();
           if (!_twoWhiteWedgesTooltipShareBtTouched)
                TwoWhiteWedgesTooltip_Default();
            if (!_hrTooltipInfoShareBtnTouched)
                HrTooltipInfo_ShowEmpty();
            if (!_jumboWindowShareBtnTouched)
                JumboWindow_Default();
            
            TouchHookCancelled();
        }

        /// <summary>
        /// Call once per hook: each call adds another HideAll subscription, and Dispose removes it
        /// only from the hook held at that time.
        /// </summary>
        public void SetTouchHook(TouchHookLazy touchHook)
        {
            _touchHook = touchHook;
            _touchHook.Canceled += HideAll;
        }

        private TouchHookLazy _touchHook;


        /// <summary>
        /// Shared by SetBonusReady, SetTimerState and the lotto-days loop it starts.
        /// </summary>
        private readonly RepeatableCancellationTokenSource _cts;
        private bool _twoWhiteWedgesTooltipShareBtTouched;

        private readonly GameTimer _timer;
        /// <summary>
        /// Set when the auto-hide timer fires and cleared by RunTimer. ShareBtnTouchEvent reads it
        /// to carry out a hide that was skipped because a share button was held.
        /// </summary>
        private bool _isTimerElapsed;

        /// <summary>
        /// Resetting before starting makes every call count the full 20 s from now.
        /// </summary>
        public void RunTimer()
        {
            _isTimerElapsed = false;
            _timer.Reset();
            _timer.Start();
        }

        /// <summary>
        /// Restarts the four windows' state machines directly. It leaves the intro tooltip and the
        /// touched flags as they are.
        /// </summary>
        public void ResetTooltips()
        {
            _speciailWindow.RestartStateMachine();
            _twoWhiteWedgesTooltip.RestartStateMachine();
            _hrTooltipInfo.RestartStateMachine();
            _jumboWindow.RestartStateMachine();
        }

        /// <summary>
        /// The flag is set before HideAll, so a window kept open by a held share button is hidden
        /// when that button is released.
        /// </summary>
        private void OnTimerElapsed()
        {
            _isTimerElapsed = true;
            HideAll();
            _timer.Stop();
        }

        /// <summary>
        /// Read by ChangeVisualState to choose the WWB fade events.
        /// </summary>
        private bool _isBoostMe;
        /// <summary>
        /// True only between touch-down and touch-up on the matching share button, or until its
        /// click clears it.
        /// </summary>
        private bool _hrTooltipInfoShareBtnTouched;
        private bool _jumboWindowShareBtnTouched;
        private bool _speciailWindowShareBtnTouched;
        #endregion
    }
}
