/*
 * Shows a yes/no popup asking the user to allow notifications and closes with the chosen
 * YesNoPopupResult. The close button is hidden, so answering is the only way to close the popup
 * from this class. Text and scene lookups are set up in InitializeComponents, and the content's
 * display mode is switched by posting named events to its state machine.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/AllowNotification/sceneAllowNotificationPopup@.object", ScreenConstructor.Auto)]
    public class AllowNotificationsPopup : Popup<YesNoPopupResult>
    {
        protected SceneObject _content;
        protected Button _yesBtn;
        protected Button _noBtn;
        protected TextSceneObject _title2Txt;
        protected TextSceneObject _title1Txt;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line2Txt;
        protected Button _closeBtn;
        protected TextSceneObject _yesBtnBtnName;
        protected TextSceneObject _noBtnBtnName;

        /// <summary>
        /// The body reads fields that only InitializeComponents assigns, so they must already be
        /// filled by the time it runs.
        /// </summary>
        public AllowNotificationsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _closeBtn.Hidden = true;
            _yesBtnBtnName.Text = AppResources.Popups_btnName_Yes;
            _noBtnBtnName.Text = AppResources.Popups_btnName_No;

            _yesBtn.Clicked += () => { DoClose(YesNoPopupResult.Yes); };
            _noBtn.Clicked += () => { DoClose(YesNoPopupResult.No); };
        }

        /// <summary>
        /// Switches the content to its second mode and returns the popup so it can be chained
        /// before showing.
        /// </summary>
        public AllowNotificationsPopup AsAfter4thSpecialBonus()
        {
            Content_ShowSecondMode();
            return this;
        }

        /// <summary>
        /// Posts a named event; the scene's state machine decides what the mode looks like, so the
        /// string must match an event that state machine knows.
        /// </summary>
        public void Content_ShowFirstMode()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFirstMode"));
        }

        public void Content_ShowSecondMode()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSecondMode"));
        }

        protected override void InitializeComponents()
        {
            // _content and both buttons are found first because the later lookups search inside
            // them. Titles, lines and the close button are looked up under _content, not under the
            // root.
            _content = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            _yesBtn = _sceneObject.FindById<Button>(FastString.Make("YesBtn"));
            _noBtn = _sceneObject.FindById<Button>(FastString.Make("NoBtn"));
            _title2Txt = _content.FindById<TextSceneObject>(FastString.Make("Title2Txt"));
            _title1Txt = _content.FindById<TextSceneObject>(FastString.Make("Title1Txt"));
            _line1Txt = _content.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _line2Txt = _content.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _closeBtn = _content.FindById<Button>(FastString.Make("CloseBtn"));
            _yesBtnBtnName = _yesBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _noBtnBtnName = _noBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
