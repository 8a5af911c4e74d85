/*
 * Basic level-up popup built on a generic scene with a title, text lines, up to three buttons and
 * a share checkbox. The constructor switches the scene to a single centre Collect button and the
 * share checkbox, hides the close button and clears the info lines. SetData, reached through the
 * base WithData, then fills the title and the coins line. The close result depends on the
 * checkbox: LevelUpResult.Facebook when it is checked, Closed otherwise. The state-machine helpers
 * post named events to scene objects, so those names must match the scene's states.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Resources;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.LevelUp
{
    [SceneResource("Popups/sceneGenericPopup@.object")]
    public class GenericLevelUpPopup : LevelUpPopupBase
    {
        private string _label;

        protected MultilineTextSceneObject _titleText;
        protected SceneObject _setTxt;
        protected TextSceneObject _infoText;
        protected SceneObject _buttonContainer;
        protected SceneObject _infoIcon;
        protected Button _closeBtn;
        protected TextSceneObject _line3;
        protected MultilineTextSceneObject _line0;
        protected TextSceneObject _line2;
        protected TextSceneObject _line1;
        protected Button _centerButton;
        protected Button _rightButton;
        protected Button _leftButton;
        protected CheckBox _shareCheckbox;
        protected TextSceneObject _centerButtonBtnName;
        protected TextSceneObject _rightButtonBtnName;
        protected TextSceneObject _leftButtonBtnName;

        public GenericLevelUpPopup(SceneObject rootSceneObject) 
            : base(rootSceneObject)
        {
            // The constructor uses fields that InitializeComponents fills, so they must already be
            // found when this body runs.
            ButtonContainer_ShowOneButton();
            _centerButtonBtnName.Text = AppResources.Popups_btnName_Collect;
            
            _centerButton.Clicked += () =>
            {
                // CloseWithResult is read at click time, so the centre button gets the
                // checkbox-aware delegate assigned at the end of the constructor.
                UpdateBalance();

                CloseWithResult();
            };

            _closeBtn.Visible = false;

            InfoIcon_ShareCheckbox();
            _infoText.Text = null;
            _line1.Text = null;
            _line2.Text = null;
            _line3.Text = null;

            // Replaces the base close behaviour; the base AutoClosePopup calls this same delegate,
            // so an auto-close also honours the share checkbox.
            CloseWithResult = () => DoClose(_shareCheckbox.Down ? LevelUpResult.Facebook : LevelUpResult.Closed);
        }

        protected override void SetData(LevelUpPopupInfo info)
        {
            var titleTxt = string.Format("LEVEL UP {0}", info.Level);
            // The label comes from WithData(string), which must be called before the info is set:
            // level 12 with label "Bonus" gives "LEVEL UP 12" with "Bonus" on a second line.
            if (string.IsNullOrEmpty(_label))
                _titleText.Text = titleTxt;
            else
                _titleText.Text = titleTxt + "\r\n" + _label;

            _line2.Text = info.CoinsGift.ToCommaSeparatedString() + AppResources.Popups_line_Coins;
        }

        /// <summary>
        /// Returns the popup so the info can be chained after it, as in
        /// WithData(label).WithData(info).
        /// </summary>
        public GenericLevelUpPopup WithData(string label)
        {
            _label = label;
            return this;
        }

        // Basic Level Up popup don't have such UI elements
        protected override void ShowTrsIcon()
        {
        }

        protected override void SetTrsPoints(double trsPoints)
        {
            // Shown on the third line; ShowTrsIcon does nothing here, so only this text appears.
            _line3.Text = trsPoints.ToCommaSeparatedString() + " STATUS POINTS";
        }

        public void SetTxt_Default()
        {
            _setTxt.StateMachine.PostEvent((FastString)"default");
        }

        public void SetTxt_Multiline()
        {
            _setTxt.StateMachine.PostEvent((FastString)"Multiline");
        }

        public void ButtonContainer_ShowTwoButtons()
        {
            _buttonContainer.StateMachine.PostEvent((FastString)"ShowTwoButtons");
        }

        public void ButtonContainer_ShowOneButton()
        {
            _buttonContainer.StateMachine.PostEvent((FastString)"ShowOneButton");
        }

        public void InfoIcon_Default()
        {
            _infoIcon.StateMachine.PostEvent((FastString)"default");
        }

        public void InfoIcon_ShareCheckbox()
        {
            _infoIcon.StateMachine.PostEvent((FastString)"ShareCheckbox");
        }

        protected override void InitializeComponents()
        {
            _titleText = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("TitleText"));
            _setTxt = _sceneObject.FindById<SceneObject>(FastString.Make("SetTxt"));
            _infoText = _sceneObject.FindById<TextSceneObject>(FastString.Make("InfoText"));
            _buttonContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ButtonContainer"));
            _infoIcon = _sceneObject.FindById<SceneObject>(FastString.Make("InfoIcon"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            // Text lines and buttons are looked up inside their containers, so each container must
            // be found before its children.
            _line3 = _setTxt.FindById<TextSceneObject>(FastString.Make("Line3"));
            _line0 = _setTxt.FindById<MultilineTextSceneObject>(FastString.Make("Line0"));
            _line2 = _setTxt.FindById<TextSceneObject>(FastString.Make("Line2"));
            _line1 = _setTxt.FindById<TextSceneObject>(FastString.Make("Line1"));
            _centerButton = _buttonContainer.FindById<Button>(FastString.Make("CenterButton"));
            _rightButton = _buttonContainer.FindById<Button>(FastString.Make("RightButton"));
            _leftButton = _buttonContainer.FindById<Button>(FastString.Make("LeftButton"));
            _shareCheckbox = _infoIcon.FindById<CheckBox>(FastString.Make("ShareCheckbox"));
            _centerButtonBtnName = _centerButton.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _rightButtonBtnName = _rightButton.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _leftButtonBtnName = _leftButton.FindById<TextSceneObject>(FastString.Make("BtnName"));

            // Base initialization runs after every field is assigned.
            base.InitializeComponents();
        }
    }
}
