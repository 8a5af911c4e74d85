/*
 * Generic small popup whose fluent With methods fill in the title, the text lines and the buttons.
 * Each returns the same instance, so calls can be chained. InitializeComponents resolves the child
 * objects by id. The text and button layouts are switched by posting named events to the state
 * machines of the SetTxt and ButtonContainer objects. Button clicks close the popup with a
 * GenericPopupResult that tells FirstButton from SecondButton.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneSmallGenericPopup@.object", ScreenConstructor.Cached)]
    public class SmallGenericPopup : Popup<GenericPopupResult>
    {
        #region Declarations

        protected TextSceneObject _titleText;
        protected SceneObject _setTxt;
        protected SceneObject _buttonContainer;
        protected Button _closeBtn;
        protected TextSceneObject _line3;
        protected MultilineTextSceneObject _line0;
        protected TextSceneObject _line2;
        protected TextSceneObject _line1;
        protected Button _centerButton;
        protected Button _rightButton;
        protected Button _leftButton;
        protected TextSceneObject _centerButtonBtnName;
        protected TextSceneObject _rightButtonBtnName;
        protected TextSceneObject _leftButtonBtnName;
        #endregion

        public SmallGenericPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // Relies on _closeBtn having already been assigned by InitializeComponents.
            HandleCloseButton(_closeBtn);
        }
        
        public SmallGenericPopup WithOneButton(string btnText, string titleText, params string[] lines)
        {
            SetText(titleText, lines);
            // Handlers are added with +=, so configuring the same instance again adds another
            // handler rather than replacing this one.
            _centerButton.Clicked += () => DoClose(GenericPopupResult.FirstButton);
            _centerButtonBtnName.Text = btnText;
            
            ButtonContainer_ShowOneButton();
            return this;
        }

        public SmallGenericPopup WithTwoButtons(string leftBtnText, string rightButtonText, string titleText, params string[] lines)
        {
            SetText(titleText, lines);
            _leftButtonBtnName.Text = leftBtnText;
            // The left button maps to FirstButton and the right to SecondButton, matching the
            // single-button case, where the center button is FirstButton.
            _leftButton.Clicked += () => DoClose(GenericPopupResult.FirstButton);

            _rightButtonBtnName.Text = rightButtonText;
            _rightButton.Clicked += () => DoClose(GenericPopupResult.SecondButton);
            
            ButtonContainer_ShowTwoButtons();
            return this;
        }

        public SmallGenericPopup WithoutCloseButton()
        {
            // Chained assignment: the button is both deactivated and hidden.
            _closeBtn.Active = _closeBtn.Visible = false;
            return this;
        }
        
        public SmallGenericPopup WithText(string body)
        {
            // Only the multiline body is set here; the title and the three single lines keep
            // whatever they held before.
            _line0.Text = body;
            SetTxt_Multiline();
            return this;
        }

        [System.Obsolete("Use multiline text")]
        private void SetText(string titleText, string[] lines)
        {
            _titleText.Text = titleText;
            // Clears all three lines first, so shorter arrays leave the rest blank. Example: {"a",
            // "b"} gives Line1 "a", Line2 "b" and an empty Line3; entries past the third are
            // ignored.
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

        public void SetTxt_Default()
        {
            // The event names are plain strings that must match state names defined in the scene
            // resource.
            _setTxt.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("default")));
        }

        public void SetTxt_Multiline()
        {
            _setTxt.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("Multiline")));
        }

        public void ButtonContainer_ShowTwoButtons()
        {
            _buttonContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowTwoButtons")));
        }
        public void ButtonContainer_ShowOneButton()
        {
            _buttonContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowOneButton")));
        }

        protected override void InitializeComponents()
        {
            // The text lines are looked up under _setTxt and the buttons under _buttonContainer,
            // so those containers must be resolved first.
            _titleText = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleText"));
            _setTxt = _sceneObject.FindById<SceneObject>(FastString.Make("SetTxt"));
            _buttonContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ButtonContainer"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _line3 = _setTxt.FindById<TextSceneObject>(FastString.Make("Line3"));
            _line0 = _setTxt.FindById<MultilineTextSceneObject>(FastString.Make("Line0"));
            _line2 = _setTxt.FindById<TextSceneObject>(FastString.Make("Line2"));
            _line1 = _setTxt.FindById<TextSceneObject>(FastString.Make("Line1"));
            _centerButton = _buttonContainer.FindById<Button>(FastString.Make("CenterButton"));
            _rightButton = _buttonContainer.FindById<Button>(FastString.Make("RightButton"));
            _leftButton = _buttonContainer.FindById<Button>(FastString.Make("LeftButton"));
            // Every button label has the same id "BtnName", so each one is looked up under its own
            // button.
            _centerButtonBtnName = _centerButton.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _rightButtonBtnName = _rightButton.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _leftButtonBtnName = _leftButton.FindById<TextSceneObject>(FastString.Make("BtnName"));
            // Called after the lookups, once every field has been assigned.
            base.InitializeComponents();
        }
    }
}
