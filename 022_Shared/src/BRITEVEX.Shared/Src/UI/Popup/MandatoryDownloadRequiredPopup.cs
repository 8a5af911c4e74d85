/*
 * Shows a popup telling the user that a game needs an update from a store, with a button that
 * closes it. The constructor hooks up the close and open buttons and hides the info text and icon.
 * ForGameAndStore then fills in the message and the button caption. The InfoIcon methods post
 * named events to the icon's state machine.
 */
using System;
using Autofac;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Input;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.View;
using BRITEVEX.Shared.DataSync;
using BRITEVEX.Shared.Features;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.UI;
using BRITEVEX.Shared.Utils;
namespace BRITEVEX.Shared.Common.Views
{
    [SceneResource("Popups/sceneMandatoryDownloadRequired@.object", Constructor = ScreenConstructor.Last)]
    public class MandatoryDownloadRequiredPopup : Popup<Unit>
    {
        protected MultilineTextSceneObject _titleText;
        protected MultilineTextSceneObject _line0;
        protected TextSceneObject _infoText;
        protected Evtero.SceneV2.Widgets.Button _openBtn;
        protected SceneObject _infoIcon;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected TextSceneObject _btnName;
        protected Evtero.SceneV2.Widgets.CheckBox _shareCheckbox;

        public MandatoryDownloadRequiredPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            // Closing the popup with Unit.Nothing is the open button's only action here.
            _openBtn.Clicked += () =>
            {
                DoClose(Unit.Nothing);
            };

            // Defaults
            _infoText.Visible = false;

            _infoIcon.Visible = false;
        }

        public MandatoryDownloadRequiredPopup ForGameAndStore(string gameName, string storeName)
        {
            // Argument 0 of the resource format is a CRLF line break and argument 1 is the game
            // name. The store name is upper-cased with invariant rules before going into the
            // caption, so "Store" becomes "STORE".
            _line0.Text = string.Format(AppResources.Popups_sceneMandatoryDownloadRequired_line0_PleaseUpdateToPlay, "\r\n", gameName);
            _btnName.Text = string.Format(AppResources.Popups_btnName_OpenStore, storeName.ToUpperInvariant());
            
            return this;
        }

        /// <summary>
        /// These methods post "default" or "ShareCheckbox" to the InfoIcon state machine.
        /// </summary>
        public void InfoIcon_Default()
        {
            _infoIcon.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        }

        public void InfoIcon_ShareCheckbox()
        {
            _infoIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShareCheckbox"));
        }

        protected override void InitializeComponents()
        {
            _titleText = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("TitleText"));
            _line0 = _sceneObject.FindById<MultilineTextSceneObject>(FastString.Make("Line0"));
            _infoText = _sceneObject.FindById<TextSceneObject>(FastString.Make("InfoText"));
            _openBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(FastString.Make("OpenBtn"));
            _infoIcon = _sceneObject.FindById<SceneObject>(FastString.Make("InfoIcon"));
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(FastString.Make("CloseBtn"));
            // BtnName is looked up under the open button and ShareCheckbox under InfoIcon, so both
            // parents must be found first.
            _btnName = _openBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _shareCheckbox = _infoIcon.FindById<Evtero.SceneV2.Widgets.CheckBox>(FastString.Make("ShareCheckbox"));

            base.InitializeComponents();
        }
    }
}
