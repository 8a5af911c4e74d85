/*
 * Scene-backed view for a single unlocked-set icon. It is built from the scene resource named in
 * the attribute and exposed to the multiple-items presentation through its item interface.
 * InitializeComponents finds the state control and the icon placeholder by id, so SetIconNode and
 * the state events work only after it has run. Appearance posts the show-up event and then waits a
 * fixed time, so the caller's await covers the animation.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets.View
{
    using System.Threading.Tasks;
    using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.View;
    using Evtero;
    using Evtero.Components;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.Controls.V3;
    using SYDENOR.Common.Time;

    [SceneResource(
        "SlotoCardsVer2/Album/Popups/ShinyFinishSet/sceneSetIcon.object", 
        ScreenConstructor.SharedCM, 
        ContentSystem.Scenes.SceneVersion.ContentSystemV1)]
    public class UnlockShinySetsItemView : UIControlV3, IMultipleItemsPresentationItem
    {
        private const int AppearanceAnimationDuration = 700;

        private readonly IDelayWrapper _delayWrapper;

        /// <summary>
        /// State machine driven by the string events posted in SetIconStates_ShowUp and
        /// SetIconStates_Static.
        /// </summary>
        public ControlNode _setIconStates;

        public ContainerNode _setIconPlaceholder;

        public UnlockShinySetsItemView(
            ContainerNode rootNode, 
            Evtero.Content.IHierarchicContentManager contentManager, 
            IDelayWrapper delayWrapper) : base(rootNode, contentManager)
        {
            _delayWrapper = delayWrapper;
        }

        public Rectangle ItemBoundingRect => BoundingRect;

        public Evtero.Models.TransformModel ItemTransformModel => TransformModel;

        public AbstractNode Node => this;

        /// <summary>
        /// The explicit implementation forwards to the control's own DrawOrder, so the presentation
        /// can change the stacking of items.
        /// </summary>
        int IMultipleItemsPresentationItem.DrawOrder
        {
            get { return DrawOrder; }
            set { DrawOrder = value; }
        }

        public void SetIconNode(WebImageNode iconNode)
        {
            _setIconPlaceholder.AddChild(iconNode);
        }

        public async Task<Unit> Appearance()
        {
            SetIconStates_ShowUp();
            await _delayWrapper.Delay(AppearanceAnimationDuration);

            return Unit.Nothing;
        }

        public void SetIconStates_ShowUp()
        {
            _setIconStates.PostStateMachineEvent("showUp");
        }

        public void SetIconStates_Static()
        {
            _setIconStates.PostStateMachineEvent("static");
        }

        protected override void InitializeComponents()
        {
            _setIconStates = _sceneObject.FindById<ControlNode>("setIconStates");
            // The placeholder is looked up under setIconStates rather than the whole scene, so it
            // must be nested there in the resource.
            _setIconPlaceholder = _setIconStates.FindById<ContainerNode>("setIconPlaceholder");

            base.InitializeComponents();
        }
    }
}
