/*
 * Asynchronous command contract for collecting dynamic benefit assets, cancellable by token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PaymentPageTemplate.API.DynamicIconsContract
{
	public interface ICollectDynamicBenefitAssetsCommand
	{
		Task Execute(CancellationToken token);
	}
}
