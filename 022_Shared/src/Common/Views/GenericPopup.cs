/*
 * Shows a configurable popup that closes with a GenericPopupResult telling which button was
 * pressed. Callers chain builder methods: WithOneButton or WithTwoButtons set the title, up to
 * three text lines and the button labels, hook the click handlers and post a state-machine event
 * that switches the button container's layout, while WithText fills the multiline body and posts
 * the Multiline event to the text area. The info text and icon start hidden and are shown only
 * through WithInfoText. All scene parts are found by id in InitializeComponents, each nested part
 * inside its already-found parent.
 */
using Evtero.Events;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;
using System;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneGenericPopup@.object", ScreenConstructor.GameScreen)]
    public class GenericPopup : Popup<GenericPopupResult>
    {
        protected Evtero.Scene.MultilineTextSceneObject _titleText;
        protected Evtero.Scene.SceneObject _setTxt;
        protected Evtero.Scene.TextSceneObject _infoText;
        protected Evtero.Scene.SceneObject _buttonContainer;
        protected Evtero.Scene.SceneObject _infoIcon;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.Scene.TextSceneObject _line3;
        protected Evtero.Scene.MultilineTextSceneObject _line0;
        protected Evtero.Scene.TextSceneObject _line2;
        protected Evtero.Scene.TextSceneObject _line1;
        protected Evtero.SceneV2.Widgets.Button _centerButton;
        protected Evtero.SceneV2.Widgets.Button _rightButton;
        protected Evtero.SceneV2.Widgets.Button _leftButton;
        protected Evtero.SceneV2.Widgets.CheckBox _shareCheckbox;
        protected Evtero.Scene.TextSceneObject _centerButtonBtnName;
        protected Evtero.Scene.TextSceneObject _rightButtonBtnName;
        protected Evtero.Scene.TextSceneObject _leftButtonBtnName;

        /// <summary>
        /// The fields used here are assigned only in InitializeComponents, so they must already be
        /// set when the base constructor returns.
        /// </summary>
        public GenericPopup(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            // default - hide share checkbox
            _infoIcon.Visible = false;
            _infoText.Visible = false;
        }

        public GenericPopup WithOneButton(string btnText, string titleText, params string[] lines)
        {
            SetText(titleText, lines);

            // The center button reports FirstButton, the same result the left button gives in the
            // two-button layout.
            _centerButton.Clicked += () =>
                {
                    this.DoClose(GenericPopupResult.FirstButton);
                };

            _centerButtonBtnName.Text = btnText;

            this.ButtonContainer_ShowOneButton();

            return this;
        }

        public GenericPopup WithInfoText(string text, bool showInfoIcon = false)
        {
            // The text is made visible every time, while the icon shows only if showInfoIcon is
            // true, so a call with the default hides the icon even if it was shown before.
            _infoText.Visible = true;
            _infoText.Text = text;
            _infoIcon.Visible = showInfoIcon;
            return this;
        }

        public GenericPopup WithTwoButtons(
            string leftBtnText,
            string rightButtonText,
            string titleText,
            params string[] lines)
        {
            this.SetText(titleText, lines);

            _leftButtonBtnName.Text = leftBtnText;
            // Left maps to FirstButton and right to SecondButton, so callers check the result
            // against that order.
            _leftButton.Clicked += () => this.DoClose(GenericPopupResult.FirstButton);

            _rightButtonBtnName.Text = rightButtonText;
            _rightButton.Clicked += () => this.DoClose(GenericPopupResult.SecondButton);

            this.ButtonContainer_ShowTwoButtons();
            return this;
        }

        public GenericPopup WithoutCloseButton()
        {
            _closeBtn.Active = _closeBtn.Visible = false;

            return this;
        }


        public GenericPopup WithText(string body)
        {
            // Only the body is set here; the title keeps whatever text it already had.
            _line0.Text = body;
            this.SetTxt_Multiline();
            return this;
        }


        [Obsolete("Use multiline text")]
        private void SetText(string titleText, string[] lines)
        {
            _titleText.Text = titleText;
            // All three lines are cleared first so text from an earlier call doesn't remain; then
            // up to three entries are copied and any beyond the third are dropped. For example,
            // lines {"a", "b"} gives Line1 "a", Line2 "b" and an empty Line3.
            _line1.Text = _line2.Text = _line3.Text = string.Empty;

            if (lines.Length > 0)
            {
                _line1.Text = lines[0];

                if (lines.Length > 1)
                {
                    _line2.Text = lines[1];

                    if (lines.Length > 2)
                    {
                        _line3.Text = lines[2];
                    }
                }
            }
        }

        /// <summary>
        /// Each of these helpers posts one named event to a scene object's state machine; the event
        /// string is the only input.
        /// </summary>
        public void SetTxt_Default()
        {
            _setTxt.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("default"));
        }

        public void SetTxt_Multiline()
        {
            _setTxt.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("Multiline"));
        }

        public void ButtonContainer_ShowTwoButtons()
        {
            _buttonContainer.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowTwoButtons"));
        }

        public void ButtonContainer_ShowOneButton()
        {
            _buttonContainer.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowOneButton"));
        }
        public void InfoIcon_Default()
        {
            _infoIcon.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("default"));
        }

        public void InfoIcon_ShareCheckbox()
        {
            _infoIcon.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShareCheckbox"));
        }

        protected override void InitializeComponents()
        {
            this._titleText = _sceneObject.FindById<Evtero.Scene.MultilineTextSceneObject>(Evtero.FastString.Make("TitleText"));
            this._setTxt = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("SetTxt"));
            this._infoText = _sceneObject.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("InfoText"));
            this._buttonContainer = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("ButtonContainer"));
            this._infoIcon = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("InfoIcon"));
            this._closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            // Each line label is searched inside _setTxt, so _setTxt has to be assigned earlier in
            // this method.
            this._line3 = _setTxt.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("Line3"));
            this._line0 = _setTxt.FindById<Evtero.Scene.MultilineTextSceneObject>(Evtero.FastString.Make("Line0"));
            this._line2 = _setTxt.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("Line2"));
            this._line1 = _setTxt.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("Line1"));
            this._centerButton = _buttonContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CenterButton"));
            this._rightButton = _buttonContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("RightButton"));
            this._leftButton = _buttonContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("LeftButton"));
            // _shareCheckbox is looked up under _infoIcon, which must be found before it.
            this._shareCheckbox = _infoIcon.FindById<Evtero.SceneV2.Widgets.CheckBox>(Evtero.FastString.Make("ShareCheckbox"));
            // All three buttons have a child with the id BtnName, so each label lookup is scoped
            // to its own button to get the right one.
            this._centerButtonBtnName = _centerButton.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            this._rightButtonBtnName = _rightButton.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            this._leftButtonBtnName = _leftButton.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            base.InitializeComponents();
        }

    }
}
