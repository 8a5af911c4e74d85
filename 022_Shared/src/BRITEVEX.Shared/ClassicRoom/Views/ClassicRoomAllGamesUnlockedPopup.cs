/*
 * Shows a popup, loaded from a scene resource, that announces that all classic-room machines are
 * unlocked. InitializeComponents looks up the two text lines and both buttons by id. The
 * constructor body then reads those fields directly, so they must already be resolved when it
 * runs. It labels the play button and makes both the close button and the play button close the
 * popup with Unit.Nothing.
 */
using BRITEVEX.Shared.Resources;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.ClassicRoom.Views
{
    [SceneResource(@"Popups/ExcitingGamesUnlock/sceneAllClassicRoomMachinesUnlocked@.object")]
    public class ClassicRoomAllGamesUnlockedPopup : SYDENOR.Common.UI.Popup<Unit>
    {
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _line1Txt;
        protected Button _playNowBtn;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        public ClassicRoomAllGamesUnlockedPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _btnName.Text = AppResources.Popups_btnName_PlayNow;
            HandleCloseButton(_closeBtn);
            // Play now does not report a separate result: it closes with the same Unit.Nothing
            // value, so callers cannot tell it apart from the close button by the result alone.
            _playNowBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        protected override void InitializeComponents()
        {
            _line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make(@"Line2Txt"));
            _line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make(@"Line1Txt"));
            _playNowBtn = _sceneObject.FindById<Button>(FastString.Make(@"PlayNowBtn"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make(@"CloseBtn"));
            // The label is searched under the play button rather than under the root scene object,
            // so it is the play button's own caption.
            _btnName = _playNowBtn.FindById<TextSceneObject>(FastString.Make(@"BtnName"));
            base.InitializeComponents();
        }
    }
}
