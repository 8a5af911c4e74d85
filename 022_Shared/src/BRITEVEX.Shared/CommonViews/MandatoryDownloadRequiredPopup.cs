/*
 * Shows a popup telling the player that an update is required before a game can be played, with a
 * button that names the store to open. InitializeComponents looks up the scene nodes into the
 * public fields. The constructor then makes both buttons close the popup and hides the info text
 * and icon. ForGameAndStore fills in the game and store names and returns the same popup for
 * chaining. The remaining methods post named events to the state machines of the close button, the
 * open button, the info icon and the share checkbox.
 */
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using Evtero.Scene.V3.Layout;
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Components;
using Evtero.Renderers;
using Evtero.Content;

namespace BRITEVEX.CommonViews.Popups
#line 11 "CommonViews\Popups\MandatoryDownloadRequiredPopup.cs"
{
    [SceneResource("Popups/sceneMandatoryDownloadRequired@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Global", Justification = "Initializer assigns them.")]
    public class MandatoryDownloadRequiredPopup : PopupV3<Unit>
#line 14 "CommonViews\Popups\MandatoryDownloadRequiredPopup.cs"
    {
        readonly ICommonTextResources _textResources;
        
        public ButtonNode _closeBtn;
        public ControlNode _infoIcon;
        public ButtonNode _openBtn;
        public MultilineBitmapTextNode _line0;
        public MultilineBitmapTextNode _titleText;
        public BitmapTextNode _infoText;
        public BitmapTextNode _genericBottomText;
        public CheckBoxNode _shareCheckbox;
        public BitmapTextNode _btnName;
        public MandatoryDownloadRequiredPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager, ICommonTextResources textResources)
            : base(rootSceneObject, contentManager)
#line 25 "CommonViews\Popups\MandatoryDownloadRequiredPopup.cs"
        {
            // The constructor reads _closeBtn, _openBtn, _infoText and _infoIcon, so
            // InitializeComponents must already have assigned them before this body runs.
            _textResources = textResources;
            HandleCloseButton(_closeBtn);
            // The open button only closes the popup, with Unit.Nothing as its result.
            _openBtn.Clicked += () => DoClose(Unit.Nothing);
            _infoText.Visible = false;
            _infoIcon.Visible = false;
        }
        
        public MandatoryDownloadRequiredPopup ForGameAndStore(string gameName, string storeName)
#line 32 "CommonViews\Popups\MandatoryDownloadRequiredPopup.cs"
        {
            // The format receives a line break as argument 0 and the game name as argument 1, so
            // the resource text decides where the break falls.
            _line0.TextBlockRenderer.Text = string.Format(_textResources.PleaseUpdateToPlay, "\r\n", gameName);
            // The store name is upper-cased with invariant culture rules, so "Play Store" is shown
            // as "PLAY STORE". A null storeName throws here.
            _btnName.TextLineRenderer.Text = string.Format(_textResources.OpenStoreButtonTxt, storeName.ToUpperInvariant());
            return this;
        }

        
        /// <summary>
        /// Each of these methods posts one fixed event name to one node's state machine and returns
        /// nothing.
        /// </summary>
        public void CloseBtn_NoSoundHover() { _closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() { _closeBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CloseBtn_Up() { _closeBtn.PostStateMachineEvent("up"); }
        public void InfoIcon_Default() { _infoIcon.PostStateMachineEvent("default"); }
        public void InfoIcon_ShareCheckbox() { _infoIcon.PostStateMachineEvent("ShareCheckbox"); }
        public void InfoIcon_GenericBottomText() { _infoIcon.PostStateMachineEvent("genericBottomText"); }
        public void ShareCheckbox_NoSoundHover() { _shareCheckbox.PostStateMachineEvent("noSoundHover"); }
        public void ShareCheckbox_YesSoundHover() { _shareCheckbox.PostStateMachineEvent("yesSoundHover"); }
        public void ShareCheckbox_Up() { _shareCheckbox.PostStateMachineEvent("up"); }
        public void OpenBtn_NoSoundHover() { _openBtn.PostStateMachineEvent("noSoundHover"); }
        public void OpenBtn_YesSoundHover() { _openBtn.PostStateMachineEvent("yesSoundHover"); }
        public void OpenBtn_Up() { _openBtn.PostStateMachineEvent("up"); }
        protected override void InitializeComponents() {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _infoIcon = _sceneObject.FindById<ControlNode>("InfoIcon");
            _openBtn = _sceneObject.FindById<ButtonNode>("OpenBtn");
            _line0 = _sceneObject.FindById<MultilineBitmapTextNode>("Line0");
            _titleText = _sceneObject.FindById<MultilineBitmapTextNode>("TitleText");
            // InfoText, genericBottomText and ShareCheckbox are searched under _infoIcon, so
            // _infoIcon must be found first.
            _infoText = _infoIcon.FindById<BitmapTextNode>("InfoText");
            _genericBottomText = _infoIcon.FindById<BitmapTextNode>("genericBottomText");
            _shareCheckbox = _infoIcon.FindById<CheckBoxNode>("ShareCheckbox");
            _btnName = _openBtn.FindById<BitmapTextNode>("BtnName");
            // The base initialization runs only after every field here has been assigned.
            base.InitializeComponents();
        }
    }
}
