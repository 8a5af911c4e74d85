/*
 * Builds the reminder popups that let the player connect or ask why, returning a
 * RegistrationInfoPopupResult to whoever shows them. The abstract base finds its widgets by scene
 * id and maps each button to a result: why-connect gives OpenDetails, connect gives Connect, and
 * the close button goes through HandleCloseButton. The title container holds a state machine that
 * switches between two title variants. Two concrete subclasses share the same scene resource and
 * differ only in which title event they post after the base Initialize.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.RegistrationReminders.Views
{
    [SYDENOR.Common.UI.SceneResource(
        "Popups/Reminders/sceneRegistrationInfo2Popup@.object",
        SYDENOR.Common.UI.ScreenConstructor.SceneV2)]
    public abstract class RegistrationInfoPopup : Popup<RegistrationInfoPopupResult>
    {
        #region Auto-generated

        protected SceneObject _titleContainer;
        protected Evtero.SceneV2.Widgets.Button _whyConnectBtn;
        protected Evtero.SceneV2.Widgets.Button _connectBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _whyTxt;
        protected TextSceneObject _btnName;

        /// <summary>
        /// Holds every Title1Txt found under the title container, not just one, since FindAllById
        /// may return several matches.
        /// </summary>
        protected IReadOnlyCollection<MultilineTextSceneObject> _titleContainerTitle1Txt;

        /// <summary>
        /// The constructor relies on InitializeComponents having already set the three button
        /// fields; a null button here would fail on the subscription or the close-button call.
        /// </summary>
        protected RegistrationInfoPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            // Each button closes the popup with its own result value, and the controller's
            // handlers act on that value.
            _whyConnectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.OpenDetails);
            _connectBtn.Clicked += () => DoClose(RegistrationInfoPopupResult.Connect);
        }

        public void TitleContainer_ShowTitle2()
        {
            // Posts a named event to the title container's state machine, which switches it to the
            // second title variant; the event name must match the name defined in the scene.
            _titleContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTitle2"));
        }

        public void TitleContainer_ShowTitle1()
        {
            _titleContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTitle1"));
        }

        protected override void InitializeComponents()
        {
            _titleContainer = _sceneObject.FindById<SceneObject>(Evtero.FastString.Make("TitleContainer"));
            _whyConnectBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("WhyConnectBtn"));
            _connectBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("ConnectBtn"));
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            // WhyTxt and BtnName are looked up inside their buttons, so the buttons must be found
            // before these two lines.
            _whyTxt = _whyConnectBtn.FindById<TextSceneObject>(Evtero.FastString.Make("WhyTxt"));
            _btnName = _connectBtn.FindById<TextSceneObject>(Evtero.FastString.Make("BtnName"));
            // Searches only inside _titleContainer, so the container must be assigned first.
            _titleContainerTitle1Txt = _titleContainer.FindAllById<MultilineTextSceneObject>(Evtero.FastString.Make("Title1Txt"));

            base.InitializeComponents();
        }
        #endregion
    }

    /// <summary>
    /// Uses the same scene file as the base class and selects the first title variant.
    /// </summary>
    [SYDENOR.Common.UI.SceneResource(
        "Popups/Reminders/sceneRegistrationInfo2Popup@.object",
        SYDENOR.Common.UI.ScreenConstructor.SceneV2)]
    public class RegistrationInfoForSharingPopup : RegistrationInfoPopup
    {
        public RegistrationInfoForSharingPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public override void Initialize()
        {
            // The base Initialize runs before the title event is posted, so the title switch comes
            // after the base popup setup.
            base.Initialize();
            TitleContainer_ShowTitle1();
        }
    }

    /// <summary>
    /// Uses the same scene file again but selects the second title variant.
    /// </summary>
    [SYDENOR.Common.UI.SceneResource(
        "Popups/Reminders/sceneRegistrationInfo2Popup@.object",
        SYDENOR.Common.UI.ScreenConstructor.SceneV2)]
    public class RegistrationInfoForReminderPopup : RegistrationInfoPopup
    {
        public RegistrationInfoForReminderPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
        
        public override void Initialize()
        {
            base.Initialize();
            // The only difference from the sharing variant is that it posts ShowTitle2 instead of
            // ShowTitle1.
            TitleContainer_ShowTitle2();
        }
    }
}
