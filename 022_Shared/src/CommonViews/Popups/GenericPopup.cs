/*
 * Builds a configurable message popup over the scene named in its attribute. InitializeComponents
 * binds each field to a node by id, then callers chain the With methods to set the title, body
 * lines, buttons and extras, each returning the same popup as IGenericPopup. Button clicks end the
 * popup through DoClose with a GenericPopupResult: FirstButton for the single or left button,
 * SecondButton for the right one. Layout changes are made by posting named events to node state
 * machines, such as ShowOneButton or Multiline. Fields must be bound before the constructor body
 * or any With method touches them.
 */
using System;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using BRITEVEX.CommonViews.Tools;
using Evtero.Components;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.CommonViews.Popups
{
    [SceneResource("Popups/sceneGenericPopup@.object", ScreenConstructor.SharedCM)]
    public class GenericPopup : PopupV3<GenericPopupResult>, IGenericPopup
    {
        #region Generated code block
        //--- Generated code block - don't place your code here
        public ButtonNode _closeBtn;
        public ControlNode _infoIcon;
        public ControlNode _buttonContainer;
        public ControlNode _setTxt;
        public MultilineBitmapTextNode _titleText;
        public BitmapTextNode _infoText;
        public BitmapTextNode _genericBottomText;
        public CheckBoxNode _shareCheckbox;
        public ButtonNode _centerButton;
        public ButtonNode _leftButton;
        public ButtonNode _rightButton;
        public BitmapTextNode _line1;
        public BitmapTextNode _line2;
        public BitmapTextNode _line3;
        public MultilineBitmapTextNode _line0;
        public ControlNode _centerButtonButtonColor;
        public ControlNode _leftButtonButtonColor;
        public ControlNode _rightButtonButtonColor;
        public BitmapTextNode _centerButtonBtnName;
        public BitmapTextNode _leftButtonBtnName;
        public BitmapTextNode _rightButtonBtnName;

        /// <summary>
        /// The body reads _closeBtn, _infoIcon and _infoText, so those must already be bound when
        /// it runs. The info icon and text start hidden, and only WithInfoText or WithBottomText
        /// make the icon visible again.
        /// </summary>
        public GenericPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // This virtual call runs from the constructor, so an override in a subclass runs
            // before that subclass's own constructor body and can't rely on anything that body
            // sets.
            SubscribeToBackButton();

            _infoIcon.Visible = false;
            _infoText.Visible = false;
        }

        /// <summary>
        /// Fills the title and up to three body lines, labels the centre button and makes it close
        /// the popup with FirstButton, then switches the button container to its one-button layout.
        /// Each call adds another Clicked handler, so calling it twice leaves both handlers
        /// attached.
        /// </summary>
        public IGenericPopup WithOneButton(string btnText, string titleText, params string[] lines)
        {
            SetText(titleText, lines);

            _centerButton.Clicked += () => DoClose(GenericPopupResult.FirstButton);
            _centerButtonBtnName.TextLineRenderer.Text = btnText;

            ButtonContainer_ShowOneButton();
            
            return this;
        }

        /// <summary>
        /// The text node is a child of the icon node, so both are made visible; the new text
        /// replaces any earlier one.
        /// </summary>
        public IGenericPopup WithInfoText(string text, bool showInfoIcon = false)
        {
            _infoText.Visible = true;
            _infoText.TextLineRenderer.Text = text;
            _infoIcon.Visible = true;

            return this;
        }
        
        /// <summary>
        /// Example: WithTwoButtons("No", "Yes", "Quit?") labels the buttons No and Yes and clears
        /// all three body lines. A left click then closes with FirstButton and a right click with
        /// SecondButton.
        /// </summary>
        public IGenericPopup WithTwoButtons(string leftBtnText, string rightButtonText, string titleText, params string[] lines)
        {
            SetText(titleText, lines);

            _leftButtonBtnName.TextLineRenderer.Text = leftBtnText;
            _leftButton.Clicked += () => DoClose(GenericPopupResult.FirstButton);

            _rightButtonBtnName.TextLineRenderer.Text = rightButtonText;
            _rightButton.Clicked += () => DoClose(GenericPopupResult.SecondButton);

            ButtonContainer_ShowTwoButtons();
            
            return this;
        }
        
        /// <summary>
        /// Each of the three colour methods only posts "green" to that button's ButtonColor node.
        /// None of them checks which button layout is shown.
        /// </summary>
        public IGenericPopup WithGreenRightBtn()
        {
            RightButtonButtonColor_Green();
            return this;
        }

        public IGenericPopup WithGreenLeftBtn()
        {
            LeftButtonButtonColor_Green();
            return this;
        }

        public IGenericPopup WithGreenCenterBtn()
        {
            CenterButtonButtonColor_Green();
            return this;
        }

        /// <summary>
        /// Shows the bottom text inside the info icon and moves the icon's state machine to
        /// genericBottomText before setting the text. It doesn't hide _infoText, so text from an
        /// earlier WithInfoText call stays visible.
        /// </summary>
        public IGenericPopup WithBottomText(string text)
        {
            _infoIcon.Visible = true;
            _genericBottomText.Visible = true;
            InfoIcon_GenericBottomText();
            _genericBottomText.TextLineRenderer.Text = text;
            return this;
        }
        
        public IGenericPopup WithoutCloseButton()
        {
            // In this chained assignment false goes to Visible first and then to Active, so both
            // are cleared in one statement.
            _closeBtn.Active = _closeBtn.Visible = false;
            return this;
        }

        /// <summary>
        /// Puts the whole body into the multiline node Line0 and posts Multiline to SetTxt. The
        /// three single lines written by SetText are left as they were.
        /// </summary>
        public IGenericPopup WithText(string body)
        {
            _line0.TextBlockRenderer.Text = body;
            SetTxt_Multiline();
            return this;
        }

        /// <summary>
        /// Hooks the close button through the base popup's HandleCloseButton; an override can bind
        /// the close or back action differently.
        /// </summary>
        protected virtual void SubscribeToBackButton()
        {
            HandleCloseButton(_closeBtn);
        }

        /// <summary>
        /// Writes the title, blanks Line1 to Line3, then copies at most three entries in order.
        /// Example: lines {"A","B"} gives Line1 A, Line2 B and Line3 empty. A fourth entry is
        /// ignored, an empty array leaves all three blank, and an explicit null array throws on
        /// Length.
        /// </summary>
        [Obsolete("Use multiline text")]
        private void SetText(string titleText, string[] lines)
        {
            _titleText.TextBlockRenderer.Text = titleText;
            // Clearing first stops lines from an earlier call from staying on screen when fewer
            // lines are passed now.
            _line1.TextLineRenderer.Text = _line2.TextLineRenderer.Text = _line3.TextLineRenderer.Text = string.Empty;

            if (lines.Length != 0)
            {
                _line1.TextLineRenderer.Text = lines[0];
                if (lines.Length > 1)
                {
                    _line2.TextLineRenderer.Text = lines[1];
                    if (lines.Length > 2)
                    {
                        _line3.TextLineRenderer.Text = lines[2];
                    }
                }
            }
        }
        
        /// <summary>
        /// From here on, each helper posts one fixed event name to one node's state machine and
        /// does nothing else. The names are passed exactly as written, mixed capitalisation
        /// included.
        /// </summary>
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

        public void InfoIcon_Default()
        {
            _infoIcon.PostStateMachineEvent("default");
        }

        public void InfoIcon_ShareCheckbox()
        {
            _infoIcon.PostStateMachineEvent("ShareCheckbox");
        }

        public void InfoIcon_GenericBottomText()
        {
            _infoIcon.PostStateMachineEvent("genericBottomText");
        }

        public void ShareCheckbox_NoSoundHover()
        {
            _shareCheckbox.PostStateMachineEvent("noSoundHover");
        }

        public void ShareCheckbox_YesSoundHover()
        {
            _shareCheckbox.PostStateMachineEvent("yesSoundHover");
        }

        public void ShareCheckbox_Up()
        {
            _shareCheckbox.PostStateMachineEvent("up");
        }

        /// <summary>
        /// ShowOneButton and ShowTwoButtons are the only layout events the With methods post to the
        /// button container.
        /// </summary>
        public void ButtonContainer_ShowOneButton()
        {
            _buttonContainer.PostStateMachineEvent("ShowOneButton");
        }

        public void ButtonContainer_ShowTwoButtons()
        {
            _buttonContainer.PostStateMachineEvent("ShowTwoButtons");
        }

        public void CenterButton_NoSoundHover()
        {
            _centerButton.PostStateMachineEvent("noSoundHover");
        }

        public void CenterButton_YesSoundHover()
        {
            _centerButton.PostStateMachineEvent("yesSoundHover");
        }

        public void CenterButton_Up()
        {
            _centerButton.PostStateMachineEvent("up");
        }

        public void CenterButtonButtonColor_Red()
        {
            _centerButtonButtonColor.PostStateMachineEvent("red");
        }

        public void CenterButtonButtonColor_Green()
        {
            _centerButtonButtonColor.PostStateMachineEvent("green");
        }

        public void LeftButton_NoSoundHover()
        {
            _leftButton.PostStateMachineEvent("noSoundHover");
        }

        public void LeftButton_YesSoundHover()
        {
            _leftButton.PostStateMachineEvent("yesSoundHover");
        }

        public void LeftButton_Up()
        {
            _leftButton.PostStateMachineEvent("up");
        }

        public void LeftButtonButtonColor_Red()
        {
            _leftButtonButtonColor.PostStateMachineEvent("red");
        }

        public void LeftButtonButtonColor_Green()
        {
            _leftButtonButtonColor.PostStateMachineEvent("green");
        }

        public void RightButton_NoSoundHover()
        {
            _rightButton.PostStateMachineEvent("noSoundHover");
        }

        public void RightButton_YesSoundHover()
        {
            _rightButton.PostStateMachineEvent("yesSoundHover");
        }

        public void RightButton_Up()
        {
            _rightButton.PostStateMachineEvent("up");
        }

        public void RightButtonButtonColor_Red()
        {
            _rightButtonButtonColor.PostStateMachineEvent("red");
        }

        public void RightButtonButtonColor_Green()
        {
            _rightButtonButtonColor.PostStateMachineEvent("green");
        }

        public void SetTxt_Default()
        {
            _setTxt.PostStateMachineEvent("default");
        }

        public void SetTxt_Multiline()
        {
            _setTxt.PostStateMachineEvent("Multiline");
        }

        public void SetTxt_Multiline2()
        {
            _setTxt.PostStateMachineEvent("Multiline2");
        }

        /// <summary>
        /// Binds every field by id. Parents are found on the scene object first because the
        /// children are looked up inside them: texts and checkbox under InfoIcon, the three buttons
        /// under ButtonContainer, the lines under SetTxt, and each ButtonColor and BtnName under
        /// its own button, where the same ids repeat.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _infoIcon = _sceneObject.FindById<ControlNode>("InfoIcon");
            _buttonContainer = _sceneObject.FindById<ControlNode>("ButtonContainer");
            _setTxt = _sceneObject.FindById<ControlNode>("SetTxt");
            _titleText = _sceneObject.FindById<MultilineBitmapTextNode>("TitleText");
            _infoText = _infoIcon.FindById<BitmapTextNode>("InfoText");
            _genericBottomText = _infoIcon.FindById<BitmapTextNode>("genericBottomText");
            _shareCheckbox = _infoIcon.FindById<CheckBoxNode>("ShareCheckbox");
            _centerButton = _buttonContainer.FindById<ButtonNode>("CenterButton");
            _leftButton = _buttonContainer.FindById<ButtonNode>("LeftButton");
            _rightButton = _buttonContainer.FindById<ButtonNode>("RightButton");
            _line1 = _setTxt.FindById<BitmapTextNode>("Line1");
            _line2 = _setTxt.FindById<BitmapTextNode>("Line2");
            _line3 = _setTxt.FindById<BitmapTextNode>("Line3");
            _line0 = _setTxt.FindById<MultilineBitmapTextNode>("Line0");
            _centerButtonButtonColor = _centerButton.FindById<ControlNode>("ButtonColor");
            _leftButtonButtonColor = _leftButton.FindById<ControlNode>("ButtonColor");
            _rightButtonButtonColor = _rightButton.FindById<ControlNode>("ButtonColor");
            _centerButtonBtnName = _centerButton.FindById<BitmapTextNode>("BtnName");
            _leftButtonBtnName = _leftButton.FindById<BitmapTextNode>("BtnName");
            _rightButtonBtnName = _rightButton.FindById<BitmapTextNode>("BtnName");
            // Base initialisation runs last, after every field here is bound.
            base.InitializeComponents();
        }
        #endregion
    }
}
