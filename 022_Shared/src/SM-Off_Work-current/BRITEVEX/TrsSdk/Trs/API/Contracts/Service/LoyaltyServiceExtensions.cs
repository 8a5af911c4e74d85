using System.Threading.Tasks;

namespace BRITEVEX.Trs.API.Contracts.Service
{
	public static class LoyaltyServiceExtensions
	{
		/// <summary>
		/// Another version's form of <see cref="ILoyaltyService.Update(bool)"/> (LottoBonusPremiumController's): the loyalty
		/// info is read again; updateGamerSettings asks that the gamer's stored status points be brought up to a gain the
		/// server has yet to count (our shouldGainPoints: read again until the points grow).
		/// </summary>
		public static Task Update(this ILoyaltyService loyaltyService, bool updateGamerSettings)
		{
			return loyaltyService.Update(shouldGainPoints: updateGamerSettings);
		}
	}
}
