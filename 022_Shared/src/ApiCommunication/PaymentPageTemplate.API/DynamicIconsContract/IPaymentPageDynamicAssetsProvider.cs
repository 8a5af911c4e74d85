/*
 * Contract that asynchronously yields dynamic payment page assets keyed by string, cancellable by
 * token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PaymentPageTemplate.API.Model;

namespace PaymentPageTemplate.API.DynamicIconsContract
{
	public interface IPaymentPageDynamicAssetsProvider
	{
		Task<Dictionary<string, IPaymentPageDynamicAsset>> ProvideAssets(CancellationToken token);
	}
}
