using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles
{
	// One package's banner (BuyPersonalOfferController asks for the sloto cards package of its offer's bundle).
	public static class CollectiblesServiceExtensions
	{
		public static Task<PersonalOfferBannerModel> GetPersonalOfferV2Banner(this ICollectiblesService collectiblesService, long packageId)
		{
			return collectiblesService.GetPersonalOfferV2Banner(new[] { packageId });
		}
	}
}
