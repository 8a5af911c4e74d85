/*
 * Event data for filling an extra-benefits box: asset id, target container, benefit models and
 * payment page type.
 */
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model.Benefits;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.ExtraBenefitsBox.Api.Events {
    public class SetExtraBenefitsBoxEventData {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string AssetId = string.Empty;
        public ContainerNode Container;
        public PaymentPageTemplateBenefitModel[] Benefits;
        public PaymentPageType PaymentPageType;
    }
}
