/*
 * Registration popup on its own scene with the same three buttons as RegistrationInfoPopup. The
 * close button goes through HandleCloseButton, why-connect closes with OpenDetails and connect
 * closes with Connect. There is no title handling.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.RegistrationReminders.Views.V3
{
    [SceneResource("Popups/Reminders/sceneBiggerMegaBonus@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class StandalonePopup : PopupV3<RegistrationInfoPopupResult>
    {
        protected ButtonNode _closeBtn;
        protected ButtonNode _whyConnectBtn;
        protected ButtonNode _connectBtn;

        public StandalonePopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Reads fields that only InitializeComponents assigns, so InitializeComponents must
            // have run before this body.
            HandleCloseButton(_closeBtn);

            Action onWhyConnectClicked = () => DoClose(RegistrationInfoPopupResult.OpenDetails);
            Action onConnectClicked = () => DoClose(RegistrationInfoPopupResult.Connect);
            _whyConnectBtn.Clicked += onWhyConnectClicked;
            _connectBtn.Clicked += onConnectClicked;
            // Unsubscribes both handlers when the ownership added here is released, using the same
            // delegate instances that were subscribed.
            AddOwnership(new DisposableSource(() =>
            {
                _whyConnectBtn.Clicked -= onWhyConnectClicked;
                _connectBtn.Clicked -= onConnectClicked;
            }));
        }

        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _whyConnectBtn = _sceneObject.FindById<ButtonNode>("WhyConnectBtn");
            _connectBtn = _sceneObject.FindById<ButtonNode>("ConnectBtn");

            base.InitializeComponents();
        }
    }
}
