/*
 * Binds the stash bottom-bar icon scene and exposes its button clicks as
 * PlayerProfileStashClicked. It switches the button and the new-banner badge by posting state
 * machine events. It derives directly from UIControlV3 and takes no part in the lock tooltip flow.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneStashIcon.object")]
    public class StashIconView : UIControlV3
    {
        public ButtonNode _stashBtn;
        public ControlNode _newBannerIndication;
        public BitmapTextNode _txtStash;

        /// <summary>
        /// Returns the view itself as the node that represents the icon.
        /// </summary>
        public AbstractNode IconNode => this;

        /// <summary>
        /// The event starts with an empty handler, so raising it never throws for lack of
        /// subscribers.
        /// </summary>
        public event System.Action PlayerProfileStashClicked = () => { };

        public StashIconView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            // _stashBtn is used as soon as base construction returns, so InitializeComponents must
            // have assigned it by then.
            _stashBtn.Clicked +=  () => {
                PlayerProfileStashClicked();
            };
        }

        public void StashBtn_Up()
        {
            _stashBtn.PostStateMachineEvent("up");
        }

        public void StashBtn_Disabled()
        {
            _stashBtn.PostStateMachineEvent("disabled");
        }

        public void NewBannerIndication_Default()
        {
            _newBannerIndication.PostStateMachineEvent("default");
        }

        public void NewBannerIndication_Show()
        {
            _newBannerIndication.PostStateMachineEvent("show");
        }

        protected override void InitializeComponents()
        {
            _stashBtn = _sceneObject.FindById<ButtonNode>("StashBtn");
            // The badge and label are searched inside the button, so the button lookup has to come
            // first.
            _newBannerIndication = _stashBtn.FindById<ControlNode>("NewBannerIndication");
            _txtStash = _stashBtn.FindById<BitmapTextNode>("txtStash");
            base.InitializeComponents();
        }
    }
}
