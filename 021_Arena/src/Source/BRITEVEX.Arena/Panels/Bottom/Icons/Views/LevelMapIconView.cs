/*
 * Bottom-bar level-map icon: a button whose clicks are forwarded as IconClicked, plus a
 * notification node shown or hidden through named state-machine events. InitializeComponents
 * resolves the child nodes by id before the constructor subscribes to the button.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneLevelMapIcon.object", ScreenConstructor.None, SceneVersion.Version2)]
    public class LevelMapIconView : UIControlV3
    {
        public event Action IconClicked = () => { };
        public ButtonNode _iconBtn;
        public ControlNode _notification;
        public BitmapTextNode _txtLevelRoad;
        public BitmapTextNode _numberTxt;

        public LevelMapIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            _iconBtn.Clicked += OnIconClicked;

            // Wraps the unsubscription in a DisposableSource and hands it to AddOwnership, instead
            // of overriding Dispose as the sibling views do.
            AddOwnership(new DisposableSource(() => _iconBtn.Clicked -= OnIconClicked));

        }

        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void Notification_NotificationHide()
        {
            _notification.PostStateMachineEvent("NotificationHide");
        }
        public void Notification_NotificationShow()
        {
            _notification.PostStateMachineEvent("NotificationShow");
        }


        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _notification = _sceneObject.FindById<ControlNode>("Notification");
            _txtLevelRoad = _iconBtn.FindById<BitmapTextNode>("txtLevelRoad");
            // NumberTxt is searched inside the notification node, so _notification must be found
            // first. Nothing in this class writes its text.
            _numberTxt = _notification.FindById<BitmapTextNode>("NumberTxt");

            base.InitializeComponents();
        }

        private void OnIconClicked()
        {
            IconClicked();
        }

    }
}
