/*
 * Asynchronous contract that updates dynamic benefit icons by name; the stop token and the asset
 * id are optional.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PaymentPageTemplate.API.DynamicIconsContract
{
	public interface IUpdateDynamicBenefitIconsCommand
	{
		Task Execute(string[] iconNames, CancellationToken stopToken = default(CancellationToken), string assetId = "");
	}
}
