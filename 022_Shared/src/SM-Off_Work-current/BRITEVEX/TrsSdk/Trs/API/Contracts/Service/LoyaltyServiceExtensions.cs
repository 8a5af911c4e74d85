/*
 * Adds a positional Update overload on ILoyaltyService.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Trs.API.Contracts.Service
{
	public static class LoyaltyServiceExtensions
	{
		public static Task Update(this ILoyaltyService loyaltyService, bool updateGamerSettings)
		{
			// The flag is passed on as the shouldGainPoints argument.
			return loyaltyService.Update(shouldGainPoints: updateGamerSettings);
		}
	}
}
