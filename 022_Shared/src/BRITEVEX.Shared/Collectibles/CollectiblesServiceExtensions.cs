/*
 * Single-package convenience overload. It wraps one package id in a one-element array and calls
 * the array-based GetPersonalOfferV2Banner.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles
{
	public static class CollectiblesServiceExtensions
	{
		public static Task<PersonalOfferBannerModel> GetPersonalOfferV2Banner(this ICollectiblesService collectiblesService, long packageId)
		{
			return collectiblesService.GetPersonalOfferV2Banner(new[] { packageId });
		}
	}
}
