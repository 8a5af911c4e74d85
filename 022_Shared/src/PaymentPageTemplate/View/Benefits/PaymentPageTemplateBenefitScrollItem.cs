/*
 * Wraps one benefit model as a scroll-list item. The constructor builds a benefits holder view
 * through the UI factory and adds it to the scene's PlaceItemsContainer node. Each SetData call
 * then hands that holder a one-element array.
 */
namespace PaymentPageTemplate.View.Benefits
{
    using Evtero.Content;
    using Evtero.MVC;
    using Evtero.Scene.V3;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.View.Benefits.Other;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.ModelView;
    using SYDENOR.Common.UI.ModelView.V3;
    using SYDENOR.Common.UI.SceneResources;
    using SYDENOR.Common.View;

    [SceneResourceAttribute(@"PaymentPageFacelift/Main/sceneBenefitPlaceItem.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.Version_1)]
    public class PaymentPageTemplateBenefitScrollItem : ScrollItemNode, IDataView<PaymentPageTemplateBenefitModel>
    {
        private readonly PaymentPageTemplateBenefitsHolderView _benefitView;

        public PaymentPageTemplateBenefitScrollItem(AbstractNode node, IHierarchicContentManager contentManager, UIFactory uiFactory)
            : base(node, contentManager)
        {
            // The constructor reads _placeItemsContainer, which is only assigned in
            // InitializeComponents, so that field must already be set when the base constructor
            // returns.
            _benefitView = BuildView(uiFactory);
            _placeItemsContainer.AddChild(_benefitView);
        }

        public void SetData(PaymentPageTemplateBenefitModel model, int tag)
        {
            // The tag argument is not used, and the view type passed is always Undefined.
            _benefitView.SetBenefits(new[] { model }, PaymentPageTemplateBenefitViewType.Undefined);
        }

        private PaymentPageTemplateBenefitsHolderView BuildView(UIFactory uiFactory)
        {
            var benefitView = uiFactory.CreateAndInitialize<PaymentPageTemplateBenefitsHolderView>();
            benefitView.Initialize();

            return benefitView;
        }

        protected override void InitializeComponents()
        {
            // Assigned before base.InitializeComponents, so the field is set by the time that call
            // returns.
            _placeItemsContainer = _sceneObject.FindById<ControlNode>("PlaceItemsContainer");
            base.InitializeComponents();
        }

        public ControlNode _placeItemsContainer;
    }
}
