/*
 * Defines a scroll-list separator item that has its own scene resource and an empty SetData. It
 * also defines an empty model type that derives from the benefit model base, so a separator entry
 * can be typed as a benefit model.
 */
namespace PaymentPageTemplate.View.Benefits
{
    using Evtero.Content;
    using Evtero.MVC;
    using Evtero.Scene.V3;
    using PaymentPageTemplate.API.Model.Benefits;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.ModelView;
    using SYDENOR.Common.UI.ModelView.V3;
    using SYDENOR.Common.UI.SceneResources;

    [SceneResourceAttribute(@"PaymentPageFacelift/Main/sceneBenefitSeparator.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.Version_1)]
    public class PaymentPageTemplateBenefitSeparatorItem : ScrollItemNode, IDataView<PaymentPageTemplateBenefitSeparatorModelStub>
    {
        public PaymentPageTemplateBenefitSeparatorItem(AbstractNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
        }

        /// <summary>
        /// Nothing is bound here; the separator's appearance comes entirely from its scene object.
        /// </summary>
        public void SetData(PaymentPageTemplateBenefitSeparatorModelStub model, int tag)
        {
        }
    }

    public class PaymentPageTemplateBenefitSeparatorModelStub : PaymentPageTemplateBenefitModelBase
    {
    }
}
