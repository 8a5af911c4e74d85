/*
 * Adapts an integer asset id to the command's Execute that takes a string id. A negative id
 * becomes an empty string; any other id is formatted with invariant culture, so 42 becomes "42".
 */
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PaymentPageTemplate.API.DynamicIconsContract
{
	public static class UpdateDynamicBenefitIconsCommandExtensions
	{
		public static Task Execute(this IUpdateDynamicBenefitIconsCommand command, string[] iconNames, CancellationToken stopToken, int assetId)
		{
			return command.Execute(iconNames, stopToken, assetId < 0 ? string.Empty : assetId.ToString(CultureInfo.InvariantCulture));
		}
	}
}
