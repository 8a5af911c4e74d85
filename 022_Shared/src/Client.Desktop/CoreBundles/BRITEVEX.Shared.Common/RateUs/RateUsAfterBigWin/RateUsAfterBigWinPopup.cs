/*
 * Drives a rate-us popup shown after a big win. One dialog node switches between an enjoying
 * question, a positive screen with store rating and a negative screen with a survey. The popup
 * closes with a RateUsAfterBigWinStatus that tells what the user chose. InitializeComponents binds
 * the scene nodes by id, the constructor wires the buttons, OnInitialize picks the store art for
 * the platform, and LogEvent sends analytics for each screen shown and each choice. Screens and
 * button looks change by posting named events to the nodes' state machines.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.RateUs.RateUsAfterBigWin
{
    [SceneResource(
        "Popups/RateUs/sceneEnjoyingBigWinsPopup@.object",
        ScreenConstructor.SharedCM,
        SceneVersion.Shared)]
    public class RateUsAfterBigWinPopup : PopupV3<RateUsAfterBigWinStatus>
    {
        private readonly ServerPlatformType _serverPlatformType;
        private readonly RenvatraAnalytics _analytics;

        public ControlNode _dialog;
        public ButtonNode _closeBtn;
        public ButtonNode _yesButton;
        public ButtonNode _noButton;
        public MultilineBitmapTextNode _title_enjoying;
        public ButtonNode _tapButton;
        public BitmapTextNode _text_negative;
        public MultilineBitmapTextNode _title_negative;
        public ButtonNode _rateButton;
        public ControlNode _stores;
        public MultilineBitmapTextNode _title_positive;
        public BitmapTextNode _txt_btn_yes;
        public BitmapTextNode _txt_btn_no;
        public BitmapTextNode _txt_tap_btn;
        public BitmapTextNode _txt_rate_btn;
        public MultilineBitmapTextNode _text_positive_0;
        public MultilineBitmapTextNode _text_positive_1;
        public MultilineBitmapTextNode _text_positive_2;

        /// <summary>
        /// Status reported by the close and back buttons. It starts as Closed and changes when the
        /// user picks Yes or No, so closing from the positive screen without rating reports
        /// RateDeclined, and closing from the negative screen reports SurveyDeclined.
        /// </summary>
        private RateUsAfterBigWinStatus _closeStatus = RateUsAfterBigWinStatus.Closed;

        public RateUsAfterBigWinPopup(ContainerNode rootSceneObject, IDeviceInfo deviceInfo, RenvatraAnalytics analytics, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            _serverPlatformType = (ServerPlatformType)deviceInfo.ServerPlatformType;
            _analytics = analytics;

            // Everything below relies on InitializeComponents having filled the node fields before
            // the base constructor returns. The close button reads _closeStatus at click time, not
            // when this handler is added.
            _closeBtn.Clicked += () => DoClose(_closeStatus);

            // Rate and Tap close with their confirmed status whatever _closeStatus holds.
            _rateButton.Clicked += () => DoClose(RateUsAfterBigWinStatus.RateConfirmed);

            _tapButton.Clicked += () => DoClose(RateUsAfterBigWinStatus.SurveyConfirmed);

            _yesButton.Clicked += () =>
            {
                // Yes logs the action on the main screen, then an impression of the positive
                // screen, before switching to it.
                LogEvent(RateUsDialogType.MainScreen, DialogActionType.ActionButton1);
                LogEvent(RateUsDialogType.PositivateRateUs);
                _closeStatus = RateUsAfterBigWinStatus.RateDeclined;
                Dialog_PositiveRateUs();
            };

            _noButton.Clicked += () =>
            {
                LogEvent(RateUsDialogType.MainScreen, DialogActionType.ActionButton2);
                LogEvent(RateUsDialogType.NegativeRateUs);
                _closeStatus = RateUsAfterBigWinStatus.SurveyDeclined;
                Dialog_NegativeRateUs();
            };
        }

        protected override void OnBackButton()
        {
            // A status of Closed means the user is still on the first question, so back closes the
            // popup. On the other screens back returns to the first question and leaves
            // _closeStatus as it is.
            if (_closeStatus == RateUsAfterBigWinStatus.Closed)
            {
                base.OnBackButton();
            }
            else
            {
                Dialog_EnjoyingRateUs();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Picks the store art: default for both iPhone types and Amazon Android, Google Play
            // for Google Android, and Windows Store for Windows 10. Any other platform posts
            // nothing, so the Stores node keeps its initial state.
            switch (_serverPlatformType)
            {
                case ServerPlatformType.IPhone3:
                case ServerPlatformType.IPhone:
                case ServerPlatformType.AndroidAmazon:
                    Stores_Default();
                    break;
                case ServerPlatformType.AndroidGoogle:
                    Stores_GooglePlay();
                    break;
                case ServerPlatformType.Windows10:
                    Stores_WindowsStore();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With no action the event is an impression of dialogType; with an action it is a user
        /// action on that screen. Every id is sent as its enum's integer value in text, under the
        /// "rate_us_after_big_win" funnel. Example: No on the main screen logs MainScreen with
        /// ActionButton2, then an impression of NegativeRateUs.
        /// </summary>
        private void LogEvent(RateUsDialogType dialogType, DialogActionType actionType = DialogActionType.None)
        {
            if (actionType == DialogActionType.None)
            {
                _analytics.LogEvent(_analytics.CreateEventBuilder(
                    ES.GameFeatureDialogImpressionSuccessEvent(
                        ((int)GameScreen.Slot).ToStringFast(),
                        ((int)FeatureType.RateUs).ToStringFast(),
                        ((int)dialogType).ToStringFast()))
                        .ApplyFunnel("rate_us_after_big_win")
                        .Build());
            }
            else
            {
                _analytics.LogEvent(_analytics.CreateEventBuilder(
                    ES.GameFeatureDialogUserActionEvent(
                        ((int)GameScreen.Slot).ToStringFast(),
                        ((int)FeatureType.RateUs).ToStringFast(),
                        ((int)dialogType).ToStringFast(),
                        ((int)actionType).ToStringFast()))
                        .ApplyFunnel("rate_us_after_big_win")
                        .Build());
            }
        }

        /// <summary>
        /// The three Dialog_ methods switch the visible screen: back calls the enjoying one, Yes
        /// the positive one and No the negative one.
        /// </summary>
        public void Dialog_EnjoyingRateUs()
        {
            _dialog.PostStateMachineEvent("EnjoyingRateUs");
        }

        public void Dialog_NegativeRateUs()
        {
            _dialog.PostStateMachineEvent("NegativeRateUs");
        }

        public void Dialog_PositiveRateUs()
        {
            _dialog.PostStateMachineEvent("PositiveRateUs");
        }

        /// <summary>
        /// The button helpers from here on post one of three state-machine events to their button:
        /// a hover with sound, a hover without sound, or "up".
        /// </summary>
        public void YesButton_NoSoundHover()
        {
            _yesButton.PostStateMachineEvent("noSoundHover");
        }

        public void YesButton_YesSoundHover()
        {
            _yesButton.PostStateMachineEvent("yesSoundHover");
        }

        public void YesButton_Up()
        {
            _yesButton.PostStateMachineEvent("up");
        }

        public void NoButton_NoSoundHover()
        {
            _noButton.PostStateMachineEvent("noSoundHover");
        }

        public void NoButton_YesSoundHover()
        {
            _noButton.PostStateMachineEvent("yesSoundHover");
        }

        public void NoButton_Up()
        {
            _noButton.PostStateMachineEvent("up");
        }

        public void TapButton_NoSoundHover()
        {
            _tapButton.PostStateMachineEvent("noSoundHover");
        }

        public void TapButton_YesSoundHover()
        {
            _tapButton.PostStateMachineEvent("yesSoundHover");
        }

        public void TapButton_Up()
        {
            _tapButton.PostStateMachineEvent("up");
        }

        public void RateButton_NoSoundHover()
        {
            _rateButton.PostStateMachineEvent("noSoundHover");
        }

        public void RateButton_YesSoundHover()
        {
            _rateButton.PostStateMachineEvent("yesSoundHover");
        }

        public void RateButton_Up()
        {
            _rateButton.PostStateMachineEvent("up");
        }

        /// <summary>
        /// Called from OnInitialize according to the server platform.
        /// </summary>
        public void Stores_Default()
        {
            _stores.PostStateMachineEvent("default");
        }

        public void Stores_GooglePlay()
        {
            _stores.PostStateMachineEvent("GooglePlay");
        }

        public void Stores_WindowsStore()
        {
            _stores.PostStateMachineEvent("WindowsStore");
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

        /// <summary>
        /// Lookups are nested, so parents must be bound before children. The dialog and close
        /// button are found on the scene root, the other buttons and nodes inside the dialog, and
        /// text nodes inside their button or the Stores node. base.InitializeComponents runs after
        /// all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dialog = _sceneObject.FindById<ControlNode>("dialog");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _yesButton = _dialog.FindById<ButtonNode>("YesButton");
            _noButton = _dialog.FindById<ButtonNode>("NoButton");
            _title_enjoying = _dialog.FindById<MultilineBitmapTextNode>("title_enjoying");
            _tapButton = _dialog.FindById<ButtonNode>("TapButton");
            _text_negative = _dialog.FindById<BitmapTextNode>("text_negative");
            _title_negative = _dialog.FindById<MultilineBitmapTextNode>("title_negative");
            _rateButton = _dialog.FindById<ButtonNode>("RateButton");
            _stores = _dialog.FindById<ControlNode>("Stores");
            _title_positive = _dialog.FindById<MultilineBitmapTextNode>("title_positive");
            _txt_btn_yes = _yesButton.FindById<BitmapTextNode>("txt_btn_yes");
            _txt_btn_no = _noButton.FindById<BitmapTextNode>("txt_btn_no");
            _txt_tap_btn = _tapButton.FindById<BitmapTextNode>("txt_tap_btn");
            _txt_rate_btn = _rateButton.FindById<BitmapTextNode>("txt_rate_btn");
            _text_positive_0 = _stores.FindById<MultilineBitmapTextNode>("text_positive_0");
            _text_positive_1 = _stores.FindById<MultilineBitmapTextNode>("text_positive_1");
            _text_positive_2 = _stores.FindById<MultilineBitmapTextNode>("text_positive_2");
            base.InitializeComponents();
        }
    }
}
