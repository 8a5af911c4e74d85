/*
 * Asks the gift API for card payment options on a purchase and reports whether any exist. It
 * yields no options when the feature is off or the request result is null.
 */
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared
{
	public class GiftAfterPurchaseCardTypeProvider
	{
		private readonly IGiftApi _giftApi;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly GiftAfterPurchaseSettings _giftAfterPurchaseSettings;

		public GiftAfterPurchaseCardTypeProvider(IGiftApi giftApi, ExecutionStrategies executionStrategies, GiftAfterPurchaseSettings giftAfterPurchaseSettings)
		{
			_giftApi = giftApi;
			_executionStrategies = executionStrategies;
			_giftAfterPurchaseSettings = giftAfterPurchaseSettings;
		}

		/// <summary>
		/// Загружает бонус-предложения для покупки подарочными картами.
		/// </summary>
		public async Task<PaymentOptionCard[]> LoadCardOptions(GiftAfterPurchasePaymentId paymentId, params long[] typeLinkIds)
		{
			// The execution strategy is given null as its fallback result, and the next line turns
			// a null result into an empty array, so callers never receive a null from a null
			// response.
			var r = await Exec.AsyncBlock(() => _giftApi.GetCardOptions(paymentId, typeLinkIds))
				.With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
				.Build();

			return r != null ? r.couponTypeLinks : Array<PaymentOptionCard>.Empty;
		}

		public async Task<bool> PaymentWithCards(GiftAfterPurchasePaymentId paymentId, long[] typeLinkIds)
		{
			// Skips the API call entirely when the feature isn't available.
			if (_giftAfterPurchaseSettings.IsFeatureAvailable)
			{
				var cardOptions = await LoadCardOptions(paymentId, typeLinkIds);

				// True only for a non-empty array; the null check covers a response whose
				// couponTypeLinks is null.
				if (cardOptions != null && cardOptions.Length > 0)
				{
					return true;
				}
			}

			return false;
		}
	}
}
