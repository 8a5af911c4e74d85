/*
 * Defines a reminder details popup that closes with no result value, offering only close and
 * connect buttons around a title and four text lines. InitializeComponents looks up each widget by
 * its scene id, and the constructor then hooks up the two buttons.
 */
using Evtero.Scene;

namespace BRITEVEX.Shared.RegistrationReminders.Views
{
    [SYDENOR.Common.UI.SceneResource(
        "Popups/Reminders/sceneRegistrationInfoPopup@.object",
        SYDENOR.Common.UI.ScreenConstructor.SceneV2)]
    public partial class RegistrationInfoDetailsPopup : SYDENOR.Common.UI.Popup<Evtero.Unit>
    {
        #region Auto-generated

        protected TextSceneObject _line3Txt;
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _line0Txt;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _titleTxt;
        protected Evtero.SceneV2.Widgets.Button _connectBtn;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _btnName;

        /// <summary>
        /// The body uses _closeBtn and _connectBtn, so InitializeComponents must already have
        /// filled them before it runs; otherwise both lines would act on null fields.
        /// </summary>
        public RegistrationInfoDetailsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            // Connect only closes the popup with Unit.Nothing, so the caller sees a completed
            // result but gets no choice back from it.
            _connectBtn.Clicked += () => DoClose(Evtero.Unit.Nothing);
        }

        protected override void InitializeComponents()
        {
            _line3Txt = _sceneObject.FindById<TextSceneObject>(Evtero.FastString.Make("Line3Txt"));
            _line2Txt = _sceneObject.FindById<TextSceneObject>(Evtero.FastString.Make("Line2Txt"));
            _line0Txt = _sceneObject.FindById<TextSceneObject>(Evtero.FastString.Make("Line0Txt"));
            _line1Txt = _sceneObject.FindById<TextSceneObject>(Evtero.FastString.Make("Line1Txt"));
            _titleTxt = _sceneObject.FindById<TextSceneObject>(Evtero.FastString.Make("TitleTxt"));
            _connectBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("ConnectBtn"));
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CloseBtn"));
            // The label is searched under _connectBtn rather than the root, so _connectBtn has to
            // be assigned first, as it is above.
            _btnName = _connectBtn.FindById<TextSceneObject>(Evtero.FastString.Make("BtnName"));

            // Widget lookups run before the base call, so the base setup already sees every field
            // filled.
            base.InitializeComponents();
        }
        #endregion
    }
}
