/*
 * Looks up an active booster by its SKU id.
 */
using SYDENOR.Common.Model;
using BRITEVEX.Boosters.API.Model.Boosters;

namespace PaymentPageTemplate.View
{
	public interface IPaymentPageFaceliftActiveBoostersHolder
	{
		BoosterBase GetActiveBoosterById(SkuId skuId);
	}
}
