/*
 * Bottom-bar news-feed icon. Button clicks are forwarded as IconClicked, ShowNewMessages sets the
 * unread badge, and a tooltipReminder node is driven through named state-machine events that
 * NewsFeedIconReminderView uses. The button starts disabled and becomes usable once
 * ShowNewMessages is called.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneNewsFeedIcon.object", ScreenConstructor.None, SceneVersion.Version2)]
    public class NewsFeedIconView : UIControlV3
    {
        public event Action IconClicked = () => { };

        public ButtonNode _iconBtn;
        public ControlNode _notification;
        public ControlNode _tooltipReminder;
        public ContainerNode _txt_news_loc;
        public BitmapTextNode _numberTxt;
        public BitmapTextNode _txt_1;
        public BitmapTextNode _txt_0;
        public BitmapTextNode _txtNews;

        public NewsFeedIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            _iconBtn.Clicked += OnIconClicked;

            // The icon stays disabled until the first ShowNewMessages call posts the up event.
            IconBtn_Disable();
        }

        /// <summary>
        /// Re-enables the button on every call, even for zero. A positive amount, for example 5,
        /// writes 5 and shows the badge. Zero or less hides the badge and leaves the old text in
        /// place.
        /// </summary>
        public void ShowNewMessages(int amount)
        {
            IconBtn_Up();

            if (amount > 0)
            {
                _numberTxt.TextRenderer.Text = amount.ToStringFast();
                Notification_NotificationShow();
            }
            else
            {
                Notification_NotificationHide();
            }
        }

        private void OnIconClicked()
        {
            IconClicked();
        }

        /// <summary>
        /// Removes the constructor's handler on explicit disposal only. The derived reminder view
        /// runs its own cleanup before calling this.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                _iconBtn.Clicked -= OnIconClicked;
            }

            base.Dispose(disposing);
        }


        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_Disable()
        {
            _iconBtn.PostStateMachineEvent("disable");
        }

        public void Notification_NotificationHide()
        {
            _notification.PostStateMachineEvent("NotificationHide");
        }

        public void Notification_NotificationShow()
        {
            _notification.PostStateMachineEvent("NotificationShow");
        }

        /// <summary>
        /// NewsFeedIconReminderView posts show when placing the tooltip and default when hiding it.
        /// </summary>
        public void TooltipReminder_Default()
        {
            _tooltipReminder.PostStateMachineEvent("default");
        }

        public void TooltipReminder_Show()
        {
            _tooltipReminder.PostStateMachineEvent("show");
        }

        public void TooltipReminder_Idle()
        {
            _tooltipReminder.PostStateMachineEvent("idle");
        }

        public void TooltipReminder_Hide()
        {
            _tooltipReminder.PostStateMachineEvent("hide");
        }


        /// <summary>
        /// Lookups are nested: txtNews is found inside txt_news_loc, which is inside the button,
        /// and the tooltip texts are found inside tooltipReminder. Each parent must therefore be
        /// assigned before its children are searched.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _notification = _sceneObject.FindById<ControlNode>("Notification");
            _tooltipReminder = _sceneObject.FindById<ControlNode>("tooltipReminder");
            _txt_news_loc = _iconBtn.FindById<ContainerNode>("txt_news_loc");
            _numberTxt = _notification.FindById<BitmapTextNode>("NumberTxt");
            _txt_1 = _tooltipReminder.FindById<BitmapTextNode>("txt_1");
            _txt_0 = _tooltipReminder.FindById<BitmapTextNode>("txt_0");
            _txtNews = _txt_news_loc.FindById<BitmapTextNode>("txtNews");

            base.InitializeComponents();
        }

    }
}
