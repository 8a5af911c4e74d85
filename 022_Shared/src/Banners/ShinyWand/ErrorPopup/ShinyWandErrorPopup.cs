/*
 * View for a general error popup. Its constructor routes both the close and play buttons to close
 * the popup with ShinyWandResult.Close, so the result does not show which one was pressed. It also
 * turns on pointer input for the platform's touch panel. The other methods post hover and up
 * events to the two buttons' state machines.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.Error
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [SceneResource(@"ShinyWand/ErrorPopup/sceneGeneralErrorPopup.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V2)]
    public class ShinyWandErrorPopup : ShinyWandPopupBase
    {
        // Widgets
        public ButtonNode _closeBtn;
        public ButtonNode _playBtn;
        public BitmapTextNode _tITLE;
        public MultilineBitmapTextNode _line1Txt;
        public BitmapTextNode _btnName;
   
        public ShinyWandErrorPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            HandleCloseButton(_closeBtn, ShinyWandResult.Close);
            HandleCloseButton(_playBtn, ShinyWandResult.Close);
            // This is set on every construction of the popup.
            Game.Platform.TouchPanel.IsPointerEnabled = true;
        }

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
   
        public void PlayBtn_NoSoundHover()
        {
            _playBtn.PostStateMachineEvent("noSoundHover");
        }

        public void PlayBtn_YesSoundHover()
        {
            _playBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void PlayBtn_Up()
        {
            _playBtn.PostStateMachineEvent("up");
        }
   
        protected override void InitializeComponents()
        {
            // These scene ids are capitalised, unlike the other popups' lookups. _btnName is
            // searched under _playBtn, so the play button must be found first.
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _playBtn = _sceneObject.FindById<ButtonNode>("PlayBtn");
            _tITLE = _sceneObject.FindById<BitmapTextNode>("TITLE");
            _line1Txt = _sceneObject.FindById<MultilineBitmapTextNode>("Line1Txt");
            _btnName = _playBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }

    }
}
