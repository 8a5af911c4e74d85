/*
 * Asynchronous page request contract. GetPage takes optional page types, a comfort zone type that
 * defaults to Unknown, and optional extra parameters, while GetPageById fetches a page by its
 * numeric id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PaymentPageTemplate.Api.Request;
using PaymentPageTemplate.Api.Response;
using BRITEVEX.Payments.API.Model;

namespace PaymentPageTemplate.Api
{
	public interface IPaymentPageTemplateApi
	{
		Task<PaymentPageTemplateGetPageResponseDto> GetPage(PaymentPageType[] pageTypes = null, PaymentPageType comfortZoneType = PaymentPageType.Unknown, KeyValuePair<string, string>[] additionalParameters = null);

		Task<PaymentPageTemplateGetPageResponseDto> GetPageById(int pageId);
	}
}
