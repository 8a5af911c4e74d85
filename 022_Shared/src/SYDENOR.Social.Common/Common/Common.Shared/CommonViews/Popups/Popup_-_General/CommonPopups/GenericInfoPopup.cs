/*
 * Shows an informational popup whose title, body and button label are passed in by the caller as
 * plain strings. Callers choose a layout with WithOneButton, WithoutButtons or WithoutTitle and
 * can chain WithoutCloseButton. The close button and the main button both close the popup with no
 * result value. Node fields are resolved by id in InitializeComponents and must be set before the
 * constructor wires the buttons.
 */
namespace BRITEVEX.CommonViews.Popups
{
    using ContentSystem.Scenes;
    using Evtero;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using SYDENOR.Common.MetaProvider;
    using SYDENOR.Common.UI;

    [SceneResource("Popups/sceneGenericInfoPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class GenericInfoPopup : PopupV3<Unit>
    {
        public ButtonNode _closeBtn;
        public ControlNode _buttonsContainer;
        public ControlNode _infoContent;
        public ButtonNode _mainButton;
        public BitmapTextNode _titleText;
        public MultilineBitmapTextNode _lineTxt;
        public ControlNode _buttonColor;
        public BitmapTextNode _btnName;

        public GenericInfoPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            this.HandleCloseButton(_closeBtn);
            // The main button closes with Unit.Nothing, the only result value this popup type
            // carries.
            _mainButton.Clicked += () => this.DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Sets all three texts and unhides the main button, which undoes an earlier
        /// WithoutButtons.
        /// </summary>
        public GenericInfoPopup WithOneButton(string btnText, string titleText, string lines)
        {
            this._lineTxt.TextBlockRenderer.Text = lines;
            this._titleText.TextLineRenderer.Text = titleText;
            this._btnName.TextLineRenderer.Text = btnText;

            this._mainButton.Hidden = false;

            return this;
        }

        /// <summary>
        /// Hides only the main button. The close button stays unless WithoutCloseButton is also
        /// called, and the button label is left unchanged.
        /// </summary>
        public GenericInfoPopup WithoutButtons(string titleText, string lines)
        {
            this._lineTxt.TextBlockRenderer.Text = lines;
            this._titleText.TextLineRenderer.Text = titleText;
            this._mainButton.Hidden = true;

            return this;
        }

        /// <summary>
        /// Clears both Active and Visible, so the close button is disabled as well as hidden.
        /// </summary>
        public GenericInfoPopup WithoutCloseButton()
        {
            _closeBtn.Active = _closeBtn.Visible = false;

            return this;
        }

        /// <summary>
        /// Switches the content layout through its state machine, then sets the body and button
        /// text. The title text and the main button's visibility are left as they were.
        /// </summary>
        public GenericInfoPopup WithoutTitle(string lines, string btnText)
        {
            InfoContent_ShowWithoutTitle();

            this._lineTxt.TextBlockRenderer.Text = lines;
            this._btnName.TextLineRenderer.Text = btnText;

            return this;
        }

        public void CloseBtn_NoSoundHover() {_closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() {_closeBtn.PostStateMachineEvent("yesSoundHover");}
        public void CloseBtn_Up() {_closeBtn.PostStateMachineEvent("up"); }
        
        public void MainButton_NoSoundHover() {_mainButton.PostStateMachineEvent("noSoundHover"); }
        public void MainButton_YesSoundHover() {_mainButton.PostStateMachineEvent("yesSoundHover");}
        public void MainButton_Up() {_mainButton.PostStateMachineEvent("up"); }

        /// <summary>
        /// Button color and content layout are changed by posting state machine events, not by
        /// setting node properties.
        /// </summary>
        public void ButtonColor_Red() {_buttonColor.PostStateMachineEvent("red");}
        public void ButtonColor_Green() {_buttonColor.PostStateMachineEvent("green");}

        public void InfoContent_ShowWithTitle() {_infoContent.PostStateMachineEvent("ShowWithTitle"); }
        public void InfoContent_ShowWithoutTitle() {_infoContent.PostStateMachineEvent("ShowWithoutTitle");}

        /// <summary>
        /// The button container must be found before MainButton, and MainButton before its
        /// ButtonColor and BtnName children, because each lookup searches inside the node found
        /// before it.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _buttonsContainer = _sceneObject.FindById<ControlNode>("ButtonsContainer");
            _infoContent = _sceneObject.FindById<ControlNode>("InfoContent");
            _mainButton = _buttonsContainer.FindById<ButtonNode>("MainButton");
            _titleText = _infoContent.FindById<BitmapTextNode>("TitleText");
            _lineTxt = _infoContent.FindById<MultilineBitmapTextNode>("LineTxt");
            _buttonColor = _mainButton.FindById<ControlNode>("ButtonColor");
            _btnName = _mainButton.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
    }
}
