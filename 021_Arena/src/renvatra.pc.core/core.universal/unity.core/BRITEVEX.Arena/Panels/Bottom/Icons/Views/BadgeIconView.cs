/*
 * Scene view for the player profile badge, loaded from the scene resource named in the attribute.
 * InitializeComponents finds the badge button and its new-banner indication node. The button's
 * click is passed on as PlayerProfileBadgeClicked, and the public state methods send string events
 * ("up", "disabled", "default", "show") to the nodes' state machines.
 */
using System;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneBadgeIcon.object")]
    public class BadgeIconView : UIControlV3
    {
        public ButtonNode _badgeBtn;
        public ControlNode _newBannerIndication;

        public AbstractNode IconNode => this;

        /// <summary>
        /// The empty default delegate lets the button handler invoke the event with no subscribers
        /// without a null check.
        /// </summary>
        public event Action PlayerProfileBadgeClicked = () => { };

        public BadgeIconView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            _badgeBtn.Clicked += () => PlayerProfileBadgeClicked();
        }

        public void BadgeBtn_Up()
        {
            _badgeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void BadgeBtn_Disabled()
        {
            _badgeBtn.StateMachine.SendEvent(new ParamEvent<string>("disabled"));
        }

        public void NewBannerIndication_Default()
        {
            _newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void NewBannerIndication_Show()
        {
            _newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }


        protected override void InitializeComponents()
        {
            _badgeBtn = _sceneObject.FindById<ButtonNode>("BadgeBtn");
            // The indication is searched under the badge button, not the scene root, so it must be
            // a child of BadgeBtn in the scene.
            _newBannerIndication = _badgeBtn.FindById<ControlNode>("NewBannerIndication");
            base.InitializeComponents();
        }
    }
}
