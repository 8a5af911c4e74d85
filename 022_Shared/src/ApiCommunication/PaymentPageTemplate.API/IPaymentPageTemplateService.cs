/*
 * Asynchronously loads a payment page model in one of three ways: by id, by page types with a
 * comfort zone type that defaults to Unknown, or by page types plus extra key-value parameters.
 */
using System.Threading.Tasks;
using PaymentPageTemplate.API.Model;
using BRITEVEX.Payments.API.Model;

namespace PaymentPageTemplate.API
{
	public interface IPaymentPageTemplateService
	{
		Task<PaymentPageTemplateModel> GetPaymentPageById(int pageId);

		Task<PaymentPageTemplateModel> GetPaymentPage(PaymentPageType[] pageTypes = null, PaymentPageType comfortZoneType = PaymentPageType.Unknown);

		Task<PaymentPageTemplateModel> GetPaymentPageWithParameters(PaymentPageType[] pageTypes, System.Collections.Generic.KeyValuePair<string, string>[] additionalParameters);
	}
}
