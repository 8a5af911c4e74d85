/*
 * Drives a club tooltip scene. Each public Show method fills text nodes with formatted amounts,
 * then sends named events to the state machines of the tooltip, text switcher, bottom content and
 * button nodes; these events choose the layout and animation that play. InitializeComponents looks
 * up the nodes by id, and the constructor wires the scene's "tooltip_closed" and
 * "tooltip_progres_update" events, the button and the touch area to the view's three public
 * events. Two-step messages add a one-shot "switch_content" filter that swaps the visible text.
 * The raffle message adds per-digit filters that are removed again when the close event fires.
 */
using SYDENOR.Common.UI;
using Evtero.Content;
using Evtero.Scene.V3;
using ContentSystem.Scenes;
using Evtero.Scene.V3.Widgets;
using Evtero.Events;
using SYDENOR.Common;
using Evtero.Ext.Utils;
using Evtero.Ext;
using Evtero.Renderers;
using System.Globalization;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.SlotoClub.UI
{
    /// <summary>
    /// View bound to the tooltip scene resource named in the attribute. Callers set MessageType,
    /// call one Show method, and listen to the three public events to learn when the tooltip
    /// closes, when progress should update and when the learn-how button is clicked.
    /// </summary>
    [SceneResource("SlotoClub/Tooltips/sceneSlotoClubTopPanelTooltip.object", ScreenConstructor.Main, SceneVersion.v3)]
    public class SlotoClubMessageView : UIControlV3
    {
        /// <summary>
        /// Read only by HideTooltip, which uses it to choose the hide event; the caller must set it
        /// to match the Show method it used, or a touch sends the regular hide event.
        /// </summary>
        public SlotoClubMessageType MessageType;

        /// <summary>
        /// Index 0 is _backlight1, 1 is _backlight2 and 2 is _backlight3, so ShowBacklights(2)
        /// lights the third digit's backlight.
        /// </summary>
        private readonly ControlNode[] _backlights;

        /// <summary>
        /// Each event starts with an empty handler that outside code holds no reference to and
        /// cannot remove, so the events are raised below without a null check.
        /// </summary>
        public event Action OnSlotoClubMessageClosed = () => { };
        public event Action OnSlotoClubProgressUpdate = () => { };
        public event Action OnLearnHowBtnClick = () => { };

        /// <summary>
        /// These fields are assigned in InitializeComponents; until then they are null.
        /// </summary>
        public ControlNode _slotoClubTooltip;
        public ControlNode _tooltipAppearanceSound;
        public ControlNode _tooltipCounterSound;
        public ControlNode _tooltipCounterStopSound;
        public ControlNode _tooltipZeroNumberSound;
        public ControlNode _tooltipFirstDigitSound;
        public ControlNode _tooltipSecondDigitSound;
        public ControlNode _tooltipThirdDigitSound;
        public ControlNode _bottomContent;
        public WidgetNode _tooltipTouchArea;
        public ControlNode _buttonSwitch;
        public ControlNode _textContainer;
        public MultilineBitmapTextNode _youReachedTxt;
        public ControlNode _backlight3;
        public ControlNode _backlight2;
        public ControlNode _backlight1;
        public ControlNode _game;
        public ButtonNode _learnHowBtn;
        public ControlNode _textSwitcher;
        public BitmapTextNode _firstNumberTxt;
        public BitmapTextNode _secondNumberTxt;
        public BitmapTextNode _thirdNumberTxt;
        public MultilineBitmapTextNode _bonusTypeTxt;
        public BitmapTextNode _clubPointsTxt;
        public MultilineBitmapTextNode _goalTxt;
        public BitmapTextNode _daysAmountTxt;
        public BitmapTextNode _coinsAmountTxt;
        /// <summary>
        /// Holds every node under the text switcher with the id "TitleTxt", since several share
        /// that id.
        /// </summary>
        public IReadOnlyCollection<BitmapTextNode> _textSwitcherTitleTxt;

        /// <summary>
        /// The listener setup reads _slotoClubTooltip, _learnHowBtn and _tooltipTouchArea, and
        /// _backlights copies the three backlight fields, so InitializeComponents must already have
        /// run when the base constructor returns. Otherwise these calls would hit null.
        /// </summary>
        public SlotoClubMessageView(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            AddSlotoClubMessageClosedListener();
            _backlights = new[] { _backlight1, _backlight2, _backlight3 };
        }

        /// <summary>
        /// Filters are kept in fields so the same instances can later be removed from
        /// _slotoClubTooltip.EventFilters.
        /// </summary>
        private EventFilterByEventName _messageClosedFilter;
        private EventFilterByEventName _progressUpdateFilter;
        /// <summary>
        /// One shared slot: each call to a two-step Show method replaces it with a new filter.
        /// </summary>
        private EventFilterByEventName _messageContentChangeFilter;
        private EventFilterByEventName _firstNumAnimFinished;
        private EventFilterByEventName _secondNumAnimFinished;
        private EventFilterByEventName _thirdNumAnimFinished;

        /// <summary>
        /// Forwards scene events to the public events. A "tooltip_closed" event from the scene
        /// raises OnSlotoClubMessageClosed, and "tooltip_progres_update" raises
        /// OnSlotoClubProgressUpdate. These filters stay attached for the life of the view.
        /// </summary>
        private void AddSlotoClubMessageClosedListener()
        {
            _messageClosedFilter = new EventFilterByEventName("tooltip_closed", () =>
           {
               OnSlotoClubMessageClosed();
           });

            _progressUpdateFilter = new EventFilterByEventName("tooltip_progres_update", () =>
            {
                OnSlotoClubProgressUpdate();
            });

            _slotoClubTooltip.EventFilters.Add(_messageClosedFilter);
            _slotoClubTooltip.EventFilters.Add(_progressUpdateFilter);

            // The lambdas invoke the event's current handler list at click time, so subscribers
            // added after construction are still reached.
            _learnHowBtn.Clicked += () =>
            {
                OnLearnHowBtnClick();
            };

            // Touch events on the area are handed to FilterEvent<TouchEvent> with HideTooltip,
            // which chooses the hide event from MessageType.
            _tooltipTouchArea.TouchEvent += (w, e) =>
            {
                e.FilterEvent<TouchEvent>(HideTooltip);
            };
        }

        /// <summary>
        /// One-panel message: points line plus the reward description looked up by rewardType,
        /// shown with the gained-text state.
        /// </summary>
        public void ShowGainedClubPointsMessage(double clubPoints, string rewardType)
        {
            _clubPointsTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, clubPoints.ToCommaSeparatedString());
            _bonusTypeTxt.TextBlockRenderer.Text = GetRewardInfoText(rewardType);
            SlotoClubTooltip_ShowOneTooltip();
            TextSwitcher_ShowGainedTxt();
        }

        /// <summary>
        /// The "#,0." format rounds to a whole number with comma grouping in the invariant culture,
        /// so 1234567.8 becomes "1,234,568" whatever the device locale.
        /// </summary>
        public void ShowEarnedCoinsMessage(double coins, int daysInBonusMode)
        {
            _coinsAmountTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipCollectCoinsText, coins.ToString("#,0.", CultureInfo.InvariantCulture));
            _daysAmountTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipCollectDaysText, daysInBonusMode);
            SlotoClubTooltip_ShowOneTooltip();
            TextSwitcher_ShowCoinsEarnedTxt();
        }

        /// <summary>
        /// Two-panel message. It first shows the gained points, and when the scene raises
        /// "switch_content" it changes to the goal text via SwitchTooltipContentGainToGoal. The
        /// goal text is filled now, so it is ready before the switch.
        /// </summary>
        public void ShowGainClubPointsWithGoalMessage(double clubPoints, string rewardType, double goalValue, int daysInClub)
        {
            _messageContentChangeFilter = new EventFilterByEventName("switch_content", () =>
            {
                SwitchTooltipContentGainToGoal();
            });

            // The filter must be added before the show event is sent, so a "switch_content" raised
            // during the two-tooltip animation is not missed.
            _slotoClubTooltip.EventFilters.Add(_messageContentChangeFilter);
            _clubPointsTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, clubPoints.ToCommaSeparatedString());
            _bonusTypeTxt.TextBlockRenderer.Text = GetRewardInfoText(rewardType);
            _goalTxt.TextBlockRenderer.Text = string.Format(TextResources.AppResources.SlotoClubGoalToolTipText, goalValue.ToString("#,0.", CultureInfo.InvariantCulture), daysInClub);
            SlotoClubTooltip_ShowTwoTooltips();
            TextSwitcher_ShowGainedTxt();
        }

        /// <summary>
        /// Same two-step flow as the goal variant, but the second panel shows the coin and day
        /// amounts, filled up front here.
        /// </summary>
        public void ShowGainClubPointsWithCoinsMessage(double clubPoints, string rewardType, double coins, int daysInBonusMode)
        {
            _messageContentChangeFilter = new EventFilterByEventName("switch_content", () =>
            {
                SwitchTooltipContentGainToCoins();
            });

            _slotoClubTooltip.EventFilters.Add(_messageContentChangeFilter);
            _clubPointsTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, clubPoints.ToCommaSeparatedString());
            _bonusTypeTxt.TextBlockRenderer.Text = GetRewardInfoText(rewardType);
            _coinsAmountTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipCollectCoinsText, coins.ToString("#,0.", CultureInfo.InvariantCulture));
            _daysAmountTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipCollectDaysText, daysInBonusMode);
            SlotoClubTooltip_ShowTwoTooltips();
            TextSwitcher_ShowGainedTxt();
        }

        /// <summary>
        /// Goal-only message: the learn-how button is shown in its static state at once, unlike the
        /// two-step goal flow, which animates it in.
        /// </summary>
        public void ShowGoalClubPointsMessage(double goalValue, int daysInClub)
        {
            _goalTxt.TextBlockRenderer.Text = string.Format(TextResources.AppResources.SlotoClubGoalToolTipText, goalValue.ToString("#,0.", CultureInfo.InvariantCulture), daysInClub);
            SlotoClubTooltip_ShowOneTooltip();
            TextSwitcher_ShowGoalTxt();
            ButtonSwitch_ShowButtonStatic();
            BottomContent_ShowWithButton();
        }

        /// <summary>
        /// Raffle message. It shows the points and the reached level, then spreads the point value
        /// across three digit nodes, left-padded with zeros. Per-digit listeners are added before
        /// padding, so they know how many digits are real.
        /// </summary>
        public void ShowGainedRaffleClubPointsOnLevelUpMessage(double clubPoints, int level)
        {
            _clubPointsTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, clubPoints.ToCommaSeparatedString());         
            _youReachedTxt.TextBlockRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipReachedLevelText, level);
            SlotoClubTooltip_ShowRaffleAnimationTooltip();

            // Values below 1000 are rounded by Convert.ToInt32 (to nearest, ties to even) and
            // printed without grouping. For example, 42.4 gives "42", and 2.5 gives "2". Larger
            // values go through ToShortcutK with the formats shown.
            var points = clubPoints >= 1000 ? clubPoints.ToShortcutK(2, "#,0", "#,0K") : Convert.ToInt32(clubPoints).ToString();
            // The unpadded length decides which digit positions count as real: "42" has length 2,
            // so only the second and third positions light backlights.
            AddNumbersAnimationListeners(points.Length);
            // Padding makes "42" into "042": the first node shows '0', the second '4' and the
            // third '2'. A string already three or more characters long is unchanged, and only its
            // first three characters are shown.
            points = points.PadLeft(3, '0');
            _firstNumberTxt.TextLineRenderer.Text = points.Substring(0, 1);
            _secondNumberTxt.TextLineRenderer.Text = points.Substring(1, 1);
            _thirdNumberTxt.TextLineRenderer.Text = points.Substring(2, 1);
        }

        /// <summary>
        /// Adds one filter per digit for the scene's stop events, then attaches handlers by digit
        /// count. A real digit lights its backlight when its number stops, and a padding zero plays
        /// the zero-number sound instead. For example, length 1 ("5" shown as "005") lights
        /// Backlight3 only and plays the zero sound twice.
        /// </summary>
        private void AddNumbersAnimationListeners(int length)
        {
            _firstNumAnimFinished = new EventFilterByEventName("first_number_stopped", null);
            _secondNumAnimFinished = new EventFilterByEventName("second_number_stopped", null);
            _thirdNumAnimFinished = new EventFilterByEventName("third_number_stopped", null);
            _slotoClubTooltip.EventFilters.Add(_firstNumAnimFinished);
            _slotoClubTooltip.EventFilters.Add(_secondNumAnimFinished);
            _slotoClubTooltip.EventFilters.Add(_thirdNumAnimFinished);

            // ResetRaffleTooltip removes itself when it runs, so this subscription lasts for one
            // close of the raffle message only.
            OnSlotoClubMessageClosed += ResetRaffleTooltip;

            // The third position is always real when length is at least 1; each lower branch swaps
            // one more leading backlight for the zero sound.
            if (length > 2)
            {
                _thirdNumAnimFinished.OnEvent += () => ShowBacklights(2);
                _secondNumAnimFinished.OnEvent += () => ShowBacklights(1);
                _firstNumAnimFinished.OnEvent += () => ShowBacklights(0);
            }
            else if (length > 1)
            {
                _thirdNumAnimFinished.OnEvent += () => ShowBacklights(2);
                _secondNumAnimFinished.OnEvent += () => ShowBacklights(1);
                _firstNumAnimFinished.OnEvent += TooltipZeroNumberSound_Play;
            }
            else if (length > 0)
            {
                _thirdNumAnimFinished.OnEvent += () => ShowBacklights(2);
                _secondNumAnimFinished.OnEvent += TooltipZeroNumberSound_Play;
                _firstNumAnimFinished.OnEvent += TooltipZeroNumberSound_Play;
            }
        }

        /// <summary>
        /// Runs on close: detaches the three digit filters so a later raffle message starts with
        /// fresh ones, stops the counter sound, then unsubscribes itself.
        /// </summary>
        private void ResetRaffleTooltip()
        {
            _slotoClubTooltip.EventFilters.Remove(_firstNumAnimFinished);
            _slotoClubTooltip.EventFilters.Remove(_secondNumAnimFinished);
            _slotoClubTooltip.EventFilters.Remove(_thirdNumAnimFinished);
            TooltipCounterSound_Stop();
            OnSlotoClubMessageClosed -= ResetRaffleTooltip;
        }

        /// <summary>
        /// Expects index 0 to 2 as mapped in _backlights; any other value is out of range for the
        /// array. It posts the event with PostStateMachineEventAsync, unlike the wrappers below,
        /// which call SendEvent.
        /// </summary>
        public void ShowBacklights(int index)
        {
            _backlights[index].PostStateMachineEventAsync("ShowBacklight");
        }

        /// <summary>
        /// Runs once per two-step goal message, because it removes its own filter first. Then it
        /// fades the text container out, selects the goal text, fades it back in, and shows the
        /// bottom content with the button animating in.
        /// </summary>
        private void SwitchTooltipContentGainToGoal()
        {
            _slotoClubTooltip.EventFilters.Remove(_messageContentChangeFilter);
            TextContainer_ShowFadeOut();
            TextSwitcher_ShowGoalTxt();
            TextContainer_ShowFadeIn();
            BottomContent_ShowWithButton();
            ButtonSwitch_ShowButtonAppearence();
        }

        /// <summary>
        /// Coins variant of the switch: it removes its filter, selects the coins text and fades in,
        /// with no fade-out step or button.
        /// </summary>
        private void SwitchTooltipContentGainToCoins()
        {
            _slotoClubTooltip.EventFilters.Remove(_messageContentChangeFilter);
            TextSwitcher_ShowCoinsEarnedTxt();
            TextContainer_ShowFadeIn();
        }

        /// <summary>
        /// Spin message reuses the points and bonus-type nodes, but fills the bonus text from the
        /// spin template with numberOfSpins instead of a reward lookup.
        /// </summary>
        public void ShowSpinsTooltip(double clubPoints, int numberOfSpins)
        {
            _clubPointsTxt.TextLineRenderer.Text = string.Format(TextResources.AppResources.SlotoClubTooltipPointsText, clubPoints.ToCommaSeparatedString());
            _bonusTypeTxt.TextBlockRenderer.Text = string.Format(TextResources.AppResources.SlotoClubSpinTooltipText, numberOfSpins);
            SlotoClubTooltip_ShowSpinTooltip();
            TextSwitcher_ShowGainedTxt();
        }

        /// <summary>
        /// The key is upper-cased with the current culture before lookup. A missing key leaves
        /// result null, so the bonus text is set to null. A null rewardType throws
        /// NullReferenceException at ToUpper.
        /// </summary>
        private static string GetRewardInfoText(string rewardType)
        {
            SlotoClubSettings.SlotoClubMessagesText.TryGetValue(rewardType.ToUpper(), out string result);
            return result;
        }

        /// <summary>
        /// Raffle and spin messages each have their own hide event; every other MessageType value
        /// uses the regular hide.
        /// </summary>
        private void HideTooltip()
        {
            switch (MessageType)
            {
                case SlotoClubMessageType.GainedRaffleClubPoints:
                    SlotoClubTooltip_HideRaffleTooltip();
                    break;
                case SlotoClubMessageType.GainedClubPointsForSpins:
                    SlotoClubTooltip_HideSpinTooltip();
                    break;
                default:
                    SlotoClubTooltip_HideRegularTooltip();
                    break;
            }
        }

        /// <summary>
        /// Raises the same two events the scene would raise, progress first and then close, so
        /// listeners see the same order without any animation. Close also runs ResetRaffleTooltip
        /// if a raffle message subscribed it.
        /// </summary>
        public void SkipMessage()
        {
            OnSlotoClubProgressUpdate();
            OnSlotoClubMessageClosed();
        }

        /// <summary>
        /// Each wrapper from here on sends one named string event to a node's state machine. The
        /// names are matched by the states defined in the scene resource, so a renamed state there
        /// must be renamed here too.
        /// </summary>
        public void SlotoClubTooltip_Default()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void SlotoClubTooltip_SendTooltipClosedEvent()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("SendTooltipClosedEvent"));
        }

        public void SlotoClubTooltip_ShowOneTooltip()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("ShowOneTooltip"));
        }

        public void SlotoClubTooltip_ShowTwoTooltips()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("ShowTwoTooltips"));
        }

        public void SlotoClubTooltip_ShowRaffleAnimationTooltip()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("ShowRaffleAnimationTooltip"));
        }

        public void SlotoClubTooltip_ShowSpinTooltip()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("ShowSpinTooltip"));
        }

        public void SlotoClubTooltip_HideRegularTooltip()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("HideRegularTooltip"));
        }

        public void SlotoClubTooltip_HideRaffleTooltip()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("HideRaffleTooltip"));
        }

        public void SlotoClubTooltip_HideSpinTooltip()
        {
            _slotoClubTooltip.StateMachine.SendEvent(new ParamEvent<string>("HideSpinTooltip"));
        }

        /// <summary>
        /// Bottom content has a default state and a with-button state; the goal flows select the
        /// latter.
        /// </summary>
        public void BottomContent_Default()
        {
            _bottomContent.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void BottomContent_ShowWithButton()
        {
            _bottomContent.StateMachine.SendEvent(new ParamEvent<string>("ShowWithButton"));
        }

        /// <summary>
        /// Button switch states: "ShowButtonAppearence" animates the button in (two-step goal
        /// flow), and "ShowButtonStatic" shows it at once (goal-only flow).
        /// </summary>
        public void ButtonSwitch_Default()
        {
            _buttonSwitch.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void ButtonSwitch_ShowButtonAppearence()
        {
            _buttonSwitch.StateMachine.SendEvent(new ParamEvent<string>("ShowButtonAppearence"));
        }

        public void ButtonSwitch_ShowButtonStatic()
        {
            _buttonSwitch.StateMachine.SendEvent(new ParamEvent<string>("ShowButtonStatic"));
        }

        /// <summary>
        /// Sends "up" to the learn-how button's own state machine; clicks still come through the
        /// Clicked handler wired in the constructor.
        /// </summary>
        public void LearnHowBtn_Up()
        {
            _learnHowBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void TextContainer_Default()
        {
            _textContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        /// <summary>
        /// Fade in and fade out are sent back to back by SwitchTooltipContentGainToGoal; their
        /// relative timing is left to the scene's state machine.
        /// </summary>
        public void TextContainer_ShowFadeIn()
        {
            _textContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowFadeIn"));
        }

        public void TextContainer_ShowFadeOut()
        {
            _textContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowFadeOut"));
        }

        /// <summary>
        /// Text switcher states choose which text group is visible: gained points, goal or coins
        /// earned.
        /// </summary>
        public void TextSwitcher_Default()
        {
            _textSwitcher.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void TextSwitcher_ShowGainedTxt()
        {
            _textSwitcher.StateMachine.SendEvent(new ParamEvent<string>("ShowGainedTxt"));
        }

        public void TextSwitcher_ShowGoalTxt()
        {
            _textSwitcher.StateMachine.SendEvent(new ParamEvent<string>("ShowGoalTxt"));
        }

        public void TextSwitcher_ShowCoinsEarnedTxt()
        {
            _textSwitcher.StateMachine.SendEvent(new ParamEvent<string>("ShowCoinsEarnedTxt"));
        }

        /// <summary>
        /// These send "ShowBacklight" synchronously through SendEvent, while ShowBacklights posts
        /// the same event asynchronously from the digit-stop handlers.
        /// </summary>
        public void Backlight3_Default()
        {
            _backlight3.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Backlight3_ShowBacklight()
        {
            _backlight3.StateMachine.SendEvent(new ParamEvent<string>("ShowBacklight"));
        }

        public void Backlight2_Default()
        {
            _backlight2.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Backlight2_ShowBacklight()
        {
            _backlight2.StateMachine.SendEvent(new ParamEvent<string>("ShowBacklight"));
        }

        public void Backlight1_Default()
        {
            _backlight1.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void Backlight1_ShowBacklight()
        {
            _backlight1.StateMachine.SendEvent(new ParamEvent<string>("ShowBacklight"));
        }

        /// <summary>
        /// Controls the raffle number node that holds the three digit texts.
        /// </summary>
        public void Game_Hide()
        {
            _game.StateMachine.SendEvent(new ParamEvent<string>("hide"));
        }

        public void Game_Play()
        {
            _game.StateMachine.SendEvent(new ParamEvent<string>("Play"));
        }

        public void TooltipAppearanceSound_Stop()
        {
            _tooltipAppearanceSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TooltipAppearanceSound_Play()
        {
            _tooltipAppearanceSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        /// <summary>
        /// ResetRaffleTooltip calls this on close, so a counter sound still playing stops with the
        /// tooltip.
        /// </summary>
        public void TooltipCounterSound_Stop()
        {
            _tooltipCounterSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TooltipCounterSound_Play()
        {
            _tooltipCounterSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        public void TooltipCounterStopSound_Stop()
        {
            _tooltipCounterStopSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TooltipCounterStopSound_Play()
        {
            _tooltipCounterStopSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        public void TooltipZeroNumberSound_Stop()
        {
            _tooltipZeroNumberSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        /// <summary>
        /// Attached by AddNumbersAnimationListeners to the stop events of padding-zero digit
        /// positions.
        /// </summary>
        public void TooltipZeroNumberSound_Play()
        {
            _tooltipZeroNumberSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        public void TooltipFirstDigitSound_Stop()
        {
            _tooltipFirstDigitSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TooltipFirstDigitSound_Play()
        {
            _tooltipFirstDigitSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        public void TooltipSecondDigitSound_Stop()
        {
            _tooltipSecondDigitSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TooltipSecondDigitSound_Play()
        {
            _tooltipSecondDigitSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        public void TooltipThirdDigitSound_Stop()
        {
            _tooltipThirdDigitSound.StateMachine.SendEvent(new ParamEvent<string>("stop"));
        }

        public void TooltipThirdDigitSound_Play()
        {
            _tooltipThirdDigitSound.StateMachine.SendEvent(new ParamEvent<string>("play"));
        }

        /// <summary>
        /// Parents are looked up before their children: the sound nodes and tooltip come from the
        /// scene root, and most nodes come from the tooltip. The button, digit texts and
        /// text-switcher texts come from _buttonSwitch, _game and _textSwitcher. These lookups must
        /// therefore stay in this order. The base call comes last, after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _slotoClubTooltip = _sceneObject.FindById<ControlNode>("SlotoClubTooltip");
            _tooltipAppearanceSound = _sceneObject.FindById<ControlNode>("TooltipAppearanceSound");
            _tooltipCounterSound = _sceneObject.FindById<ControlNode>("TooltipCounterSound");
            _tooltipCounterStopSound = _sceneObject.FindById<ControlNode>("TooltipCounterStopSound");
            _tooltipZeroNumberSound = _sceneObject.FindById<ControlNode>("TooltipZeroNumberSound");
            _tooltipFirstDigitSound = _sceneObject.FindById<ControlNode>("TooltipFirstDigitSound");
            _tooltipSecondDigitSound = _sceneObject.FindById<ControlNode>("TooltipSecondDigitSound");
            _tooltipThirdDigitSound = _sceneObject.FindById<ControlNode>("TooltipThirdDigitSound");
            _bottomContent = _slotoClubTooltip.FindById<ControlNode>("BottomContent");
            _tooltipTouchArea = _slotoClubTooltip.FindById<WidgetNode>("TooltipTouchArea");
            _buttonSwitch = _slotoClubTooltip.FindById<ControlNode>("ButtonSwitch");
            _textContainer = _slotoClubTooltip.FindById<ControlNode>("TextContainer");
            _youReachedTxt = _slotoClubTooltip.FindById<MultilineBitmapTextNode>("YouReachedTxt");
            _backlight3 = _slotoClubTooltip.FindById<ControlNode>("Backlight3");
            _backlight2 = _slotoClubTooltip.FindById<ControlNode>("Backlight2");
            _backlight1 = _slotoClubTooltip.FindById<ControlNode>("Backlight1");
            _game = _slotoClubTooltip.FindById<ControlNode>("Game");
            _learnHowBtn = _buttonSwitch.FindById<ButtonNode>("LearnHowBtn");
            _textSwitcher = _textContainer.FindById<ControlNode>("TextSwitcher");
            _firstNumberTxt = _game.FindById<BitmapTextNode>("FirstNumberTxt");
            _secondNumberTxt = _game.FindById<BitmapTextNode>("SecondNumberTxt");
            _thirdNumberTxt = _game.FindById<BitmapTextNode>("ThirdNumberTxt");
            _bonusTypeTxt = _textSwitcher.FindById<MultilineBitmapTextNode>("BonusTypeTxt");
            _clubPointsTxt = _textSwitcher.FindById<BitmapTextNode>("ClubPointsTxt");
            _goalTxt = _textSwitcher.FindById<MultilineBitmapTextNode>("GoalTxt");
            _daysAmountTxt = _textSwitcher.FindById<BitmapTextNode>("DaysAmountTxt");
            _coinsAmountTxt = _textSwitcher.FindById<BitmapTextNode>("CoinsAmountTxt");
            _textSwitcherTitleTxt = _textSwitcher.FindAllById<BitmapTextNode>("TitleTxt");
            base.InitializeComponents();
        }
    }
}
