using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PaymentPageTemplate.API.DynamicIconsContract
{
	/// <summary>
	/// The icons' asset id as a number, as the dynamic config keeps it (PaymentPageExtraPicksController's
	/// "blast_game:icon_on_pp_asset_id"): a negative id (none configured) leaves the command its default asset.
	/// </summary>
	public static class UpdateDynamicBenefitIconsCommandExtensions
	{
		public static Task Execute(this IUpdateDynamicBenefitIconsCommand command, string[] iconNames, CancellationToken stopToken, int assetId)
		{
			return command.Execute(iconNames, stopToken, assetId < 0 ? string.Empty : assetId.ToString(CultureInfo.InvariantCulture));
		}
	}
}
