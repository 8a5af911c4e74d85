/*
 * Shows an "update available" popup whose open button closes it with an empty result. The caller
 * picks a mode before showing it: AsOptional keeps the close button visible, and AsMandatory hides
 * it. When the popup is shown, OnShow checks that choice and removes a mandatory popup from the
 * navigation stack. Scene objects are bound by id in InitializeComponents.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/LobbyPopups/sceneRenvatraUpdateAvailable@.object", ScreenConstructor.Auto)]
    public class RenvatraUpdateAvailablePopup : Popup<Unit>
    {
        private readonly NavigationStack _navigationStack;
        protected Button _closeBtn;
        protected Button _openBtn;
        protected SceneObject _content;
        protected TextSceneObject _titleTxt;
        protected TextSceneObject _btnName;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line2Txt;
 
        public RenvatraUpdateAvailablePopup(SceneObject rootSceneObject, NavigationStack navigationStack) : base(
            rootSceneObject)
        {
            _navigationStack = navigationStack;
            HandleCloseButton(_closeBtn);
            _btnName.Text = AppResources.Popups_btnName_OpenAppStore;
            _openBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Makes the popup dismissible and asks whether to download; returns this for chaining.
        /// </summary>
        public RenvatraUpdateAvailablePopup AsOptional()
        {
            _closeBtn.Hidden = false;
            _line2Txt.Text = AppResources.Popups_line_DoYouWantDownload;
            return this;
        }

        /// <summary>
        /// Hides the close button, so only the open button can end the popup. This must be called
        /// before showing, because OnShow reads the button's Hidden flag.
        /// </summary>
        public RenvatraUpdateAvailablePopup AsMandatory()
        {
            _closeBtn.Hidden = true;
            _line2Txt.Text = AppResources.Popups_line_PleaseDownload;
            return this;
        }

        public override void OnShow()
        {
            // Only a popup with a hidden close button is unregistered; an optional popup stays on
            // the navigation stack.
            if (_closeBtn.Hidden)
            {
                _navigationStack.Unregister(this);
            }
        }

        public void Content_ShowSecondText()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSecondText"));
        }

        public void Content_ShowFirstText()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFirstText"));
        }

        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _openBtn = _sceneObject.FindById<Button>(FastString.Make("OpenBtn"));
            _content = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            _titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            // Line texts live under _content and the caption under _openBtn, so both parents are
            // found first.
            _btnName = _openBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _line1Txt = _content.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _line2Txt = _content.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            base.InitializeComponents();
        }
    }
}
