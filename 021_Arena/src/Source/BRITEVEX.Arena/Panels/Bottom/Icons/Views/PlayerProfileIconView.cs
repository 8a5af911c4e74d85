/*
 * Bottom-bar player-profile icon. Clicks on its button are re-raised as PlayerProfileClicked.
 * Public methods post named events to the button, a new-banner indicator and a tooltip whose
 * states place it left, central or right. InitializeComponents finds each child by id, and the
 * constructor depends on it having set the button.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/scenePlayerProfileIcon.object", ScreenConstructor.None, SceneVersion.Version2)]
    public class PlayerProfileIconView : UIControlV3
    {
        public event Action PlayerProfileClicked = () => { };

        public ButtonNode _pPIconBtn;
        public ControlNode _pPNewBannerIndication;
        public WidgetNode _pPTooltip;
        public BitmapTextNode _txtProfile;
        public MultilineBitmapTextNode _txtLevelProfile;

        /// <summary>
        /// The view is itself a node, so it returns itself for callers that need the icon's node.
        /// </summary>
        public AbstractNode IconNode
        {
            get
            {
                return this;
            }
        }

        public PlayerProfileIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Forwards clicks through a lambda. PlayerProfileClicked starts with an empty handler,
            // so the call never hits null.
            _pPIconBtn.Clicked += () => PlayerProfileClicked();
        }

        public void PPIconBtn_Up()
        {
            _pPIconBtn.PostStateMachineEvent("up");
        }

        /// <summary>
        /// Posts upLock, a state separate from up. The scene's state machine defines how the two
        /// differ.
        /// </summary>
        public void PPIconBtn_UpLock()
        {
            _pPIconBtn.PostStateMachineEvent("upLock");
        }

        public void PPIconBtn_Disable()
        {
            _pPIconBtn.PostStateMachineEvent("disable");
        }

        public void PPNewBannerIndication_Default()
        {
            _pPNewBannerIndication.PostStateMachineEvent("default");
        }

        public void PPNewBannerIndication_Show()
        {
            _pPNewBannerIndication.PostStateMachineEvent("show");
        }

        public void PPTooltip_Default()
        {
            _pPTooltip.PostStateMachineEvent("default");
        }

        public void PPTooltip_Left()
        {
            _pPTooltip.PostStateMachineEvent("left");
        }

        public void PPTooltip_Central()
        {
            _pPTooltip.PostStateMachineEvent("central");
        }

        public void PPTooltip_Right()
        {
            _pPTooltip.PostStateMachineEvent("right");
        }


        protected override void InitializeComponents()
        {
            _pPIconBtn = _sceneObject.FindById<ButtonNode>("PPIconBtn");
            _pPNewBannerIndication = _sceneObject.FindById<ControlNode>("PPNewBannerIndication");
            // The tooltip is a WidgetNode rather than a ControlNode. txtLevelProfile is searched
            // inside it, so the tooltip must be found first.
            _pPTooltip = _sceneObject.FindById<WidgetNode>("PPTooltip");
            _txtProfile = _pPIconBtn.FindById<BitmapTextNode>("txtProfile");
            _txtLevelProfile = _pPTooltip.FindById<MultilineBitmapTextNode>("txtLevelProfile");

            base.InitializeComponents();
        }
    }
}
