/*
 * Shows the popup announcing a won tournament and returns a share or no-share result when it
 * closes. The constructor wires the base popup's hooks: the fade-out action, button disabling, and
 * a close step that turns the share checkbox into the result. Both buttons start the base class's
 * get-coins flow. The constructor uses fields that only InitializeComponents assigns, so those
 * lookups must have run by the time base(...) returns. After construction, callers chain
 * WithShareValueHolder and WithData. Animations are driven by posting named string events to the
 * scene objects' state machines.
 */
using DynamicConfig;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Resources;
using System;

namespace BRITEVEX.Shared.Tournamania.Views
{
    [SceneResource("Tournamania/sceneTournamaniaWinnerPopup@.object", ScreenConstructor.OnlyRoot)]
    public class TournamentWonPopup : BalanceIndicationPopupBase<SharingPopupResult>
    {
        /// <summary>
        /// Used only in the constructor, where it receives Intro_Show as the callback it may
        /// invoke.
        /// </summary>
        private readonly TournamaniaPopupBehavior _deviceBehavior;

        protected SceneObject _tournamaniaWinner;
        protected TextSceneObject _shareLabelTxt;
        protected Evtero.SceneV2.Widgets.Button _thanksBtn;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _rankTxt;
        protected TextSceneObject _line4Txt;
        protected TextSceneObject _prizeTxt;
        protected SceneObject _intro;
        protected SceneObject _coinIcon;

        protected CheckBox _shareCheckBox;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _btnName;
        protected TextSceneObject _introTxt;

        public TournamentWonPopup(SceneObject rootSceneObject, TournamaniaPopupBehavior deviceBehavior, IDynamicConfig dynamicConfig)
            : base(rootSceneObject)
        {
            // The flag is read once at construction from the dynamic-config key for a tournament
            // win.
            ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:tournament_won");
            FadeOutAction = TournamaniaWinner_FadeOut;

            // The chained assignment turns off touch on both the close and thanks buttons in one
            // statement.
            DisableButtons = () =>
            {
                _closeBtn.IsTouchable = _thanksBtn.IsTouchable = false;
            };

            // The checkbox state is saved to the holder only if WithShareValueHolder attached one.
            // It then picks the result: checked gives CloseAndShare, unchecked gives Close.
            CloseWithResult = () =>
            {
                if (_shareValueHolder != null)
                    _shareValueHolder.Value = _shareCheckBox.Down;
                if (_shareCheckBox.Down)
                {
                    DoClose(SharingPopupResult.CloseAndShare);
                }
                else
                {
                    DoClose(SharingPopupResult.Close);
                }
            };

            // Fade and fade-out duration are both zero, so the base popup gets no timed fade from
            // these settings.
            Enabled = true;
            Fade = 0;
            FadeOutDuration = 0;
            this._deviceBehavior = deviceBehavior;
            this._deviceBehavior.DisplayIosCaution(Intro_Show);
            _btnName.Text = "THANKS";
            // Both buttons run the same flow, so closing and thanking behave identically.
            _thanksBtn.Clicked += async () => await RunGetCoinsFlow();
            _closeBtn.Clicked += async () => await RunGetCoinsFlow();
        }

        private SYDENOR.Common.SettingProperty<bool> _shareValueHolder;
        private PopupBalanceIndication<SharingPopupResult> _balanceIndicationAnimator;

        /// <summary>
        /// The animator is created lazily on first access and reused on every later access.
        /// </summary>
        public PopupBalanceIndication<SharingPopupResult> BalanceIndicationAnimator =>
            _balanceIndicationAnimator ?? (_balanceIndicationAnimator = new PopupBalanceIndication<SharingPopupResult>(this));

        public TournamentWonPopup WithShareValueHolder(SYDENOR.Common.SettingProperty<bool> shareValueHolder)
        {
            _shareValueHolder = shareValueHolder;
            // Starting the checkbox at the saved value lets CloseWithResult write back the user's
            // final choice.
            _shareCheckBox.Down = shareValueHolder.Value;
            return this;
        }

        /// <summary>
        /// Fills the rank, the prize and the "has ended" line from the history item. The prize must
        /// be set before AlignText runs, because AlignText measures the rendered prize text.
        /// </summary>
        public TournamentWonPopup WithData(HistoryItemLight winInfo)
        {
            _rankTxt.Text = "#" + winInfo.rank.ToCommaSeparatedString();
            _prizeTxt.Text = winInfo.amount.ToCommaSeparatedString();
            _line1Txt.Text = winInfo.contestName + AppResources.Popups_line_HasEnded;
            AlignText();
            return this;
        }

        /// <summary>
        /// Centres the coin icon and the prize text as one row inside the popup, moving both by the
        /// same offset so their spacing is kept. Worked example: coin 40 wide, text 100 wide (scale
        /// 1), row width 140, popup 400 wide at X 0, coin at X 20. The offset is (400 - 140) / 2 -
        /// 20 - 0 = 110, which puts the coin at 130. The offset is computed from the coin's current
        /// position, so a second call with the same widths gives 0 rather than adding up.
        /// </summary>
        private void AlignText()
        {
            var imgWidth = _coinIcon.Model.Size.Width * _coinIcon.Model.Scale.X;
            var textWidth = _prizeTxt.TextLineRenderer.TextBounds.Width * _prizeTxt.Model.Scale.X;
            var width = imgWidth + textWidth;
            int popupWidth = _sceneObject.Model.Size.Width;

            var offset = new Vector2D((popupWidth - width) / 2f - _coinIcon.Model.Position.X - _sceneObject.Model.Position.X, 0);
            _prizeTxt.Model.Position = Vector2D.Add(_prizeTxt.Model.Position, offset);

            _coinIcon.Model.Position = Vector2D.Add(_coinIcon.Model.Position, offset);
        }

        public void TournamaniaWinner_Default()
        {
            // Each of these five methods posts one event name to the state machine of one object,
            // either the winner object or the intro.
            _tournamaniaWinner.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        /// <summary>
        /// Installed as FadeOutAction in the constructor.
        /// </summary>
        public void TournamaniaWinner_FadeOut()
        {
            _tournamaniaWinner.StateMachine.PostEvent(new ParamEvent<FastString>("fadeOut"));
        }

        public void TournamaniaWinner_Static()
        {
            _tournamaniaWinner.StateMachine.PostEvent(new ParamEvent<FastString>("static"));
        }

        public void Intro_Hide()
        {
            _intro.StateMachine.PostEvent(new ParamEvent<FastString>("hide"));
        }

        public void Intro_Show()
        {
            _intro.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
        }

        /// <summary>
        /// The ids are looked up under "tournamaniaWinner", except BtnName (under the thanks
        /// button) and IntroTxt (under the intro), so those parents must be found first. The base
        /// initialization runs last, after every child field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _tournamaniaWinner = _sceneObject.FindById<SceneObject>("tournamaniaWinner");
            _shareLabelTxt = _tournamaniaWinner.FindById<TextSceneObject>("ShareLabelTxt");
            _thanksBtn = _tournamaniaWinner.FindById<Evtero.SceneV2.Widgets.Button>("ThanksBtn");
            _line1Txt = _tournamaniaWinner.FindById<TextSceneObject>("Line1Txt");
            _line2Txt = _tournamaniaWinner.FindById<TextSceneObject>("Line2Txt");
            _rankTxt = _tournamaniaWinner.FindById<TextSceneObject>("RankTxt");
            _line4Txt = _tournamaniaWinner.FindById<TextSceneObject>("Line4Txt");
            _prizeTxt = _tournamaniaWinner.FindById<TextSceneObject>("PrizeTxt");
            _intro = _tournamaniaWinner.FindById<SceneObject>("intro");
            _coinIcon = _tournamaniaWinner.FindById<SceneObject>("CoinIcon");
            _shareCheckBox = _tournamaniaWinner.FindById<CheckBox>("ShareCheckBox");
            _closeBtn = _tournamaniaWinner.FindById<Evtero.SceneV2.Widgets.Button>("CloseBtn");

            _btnName = _thanksBtn.FindById<TextSceneObject>("BtnName");
            _introTxt = _intro.FindById<TextSceneObject>("IntroTxt");
            base.InitializeComponents();
        }
    }
}
