/*
 * Describes one purchasable option on a payment card: prices, discount flags, currency, optional
 * alternative prices per currency and the main benefits it grants. It adds helpers for currency
 * checks and for typed benefit data.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model.Benefits;
using BRITEVEX.Payments.API.Model;

namespace PaymentPageTemplate.API.Model
{
	public class PaymentPageTemplateOptionModel
	{
		#region Fields

		public readonly int PaymentPageId;
		public readonly int OptionId;
		public readonly int PercentageDiscount;
		public readonly PaymentPageTemplateBenefitModel[] MainBenefits;

		public readonly double Cost;
		public readonly double OldCost;
		public readonly string MobileProductName;
		public readonly long PageAttributeId;
        public readonly CurrencyId CurrencyId;
		public readonly bool IsPriceDiscount;
		public readonly bool IsPriceDiscountOnButton;
		public readonly bool IsPriceDiscountOnBadge;
		public readonly Dictionary<CurrencyId, OptionalPrice> OptionalPrices;
		public bool CanBePurchaseWithSlotoBucks
		{
			get
			{
                // The null check matters for Empty, whose private constructor leaves
                // OptionalPrices null. The result is true only when a SlotoBucks price exists with
                // Cost above zero and IsAffordable set.
                return OptionalPrices != null &&
                       OptionalPrices.TryGetValue(CurrencyId.SlotoBucks, out OptionalPrice slotoBucksPrice) &&
                       slotoBucksPrice.Cost > 0d && slotoBucksPrice.IsAffordable;
			}
		}

        /// <summary>
        /// Because currencyId defaults to Gems in the constructor, options built without passing it
        /// report true here.
        /// </summary>
        public bool CanBePurchasedWithSecondCurrency => CurrencyId == CurrencyId.Gems;
        #endregion

        #region Constructors

        private PaymentPageTemplateOptionModel()
		{
			MainBenefits = Core.Utils.Array<PaymentPageTemplateBenefitModel>.Empty;
		}

		public PaymentPageTemplateOptionModel(PaymentPageTemplateBenefitModel[] mainBenefits,
			double cost,
			double oldCost,
			string mobileProductName,
			long pageAttributeId,
			int optionId,
			int paymentPageId,
			int percentageDiscount,
			bool isPriceDiscount,
			bool isPriceDiscountOnButton,
			bool isPriceDiscountOnBadge,
			CurrencyId currencyId = CurrencyId.Gems,
			Dictionary<CurrencyId, OptionalPrice> optionalPrices = null)
		{
			MainBenefits = mainBenefits;
			Cost = cost;
			OldCost = oldCost;
			MobileProductName = mobileProductName;
			PageAttributeId = pageAttributeId;
			OptionId = optionId;
			PaymentPageId = paymentPageId;
			PercentageDiscount = percentageDiscount;
			CurrencyId = currencyId;
			IsPriceDiscount = isPriceDiscount;
			IsPriceDiscountOnButton = isPriceDiscountOnButton;
			IsPriceDiscountOnBadge = isPriceDiscountOnBadge;
			// A missing dictionary becomes an empty one, so lookups on constructed options need no
			// null check.
			OptionalPrices =
				optionalPrices ?? new Dictionary<CurrencyId, OptionalPrice>();
		}

		#endregion

		/// <summary>
		/// Maps each main benefit through GetBenefitData&lt;T&gt; and drops null results. The array
		/// keeps the order of MainBenefits and can be shorter than it.
		/// </summary>
		public T[] GetMainBenefits<T>() where T : PaymentPageTemplateBenefitDataModelBase
		{
			return MainBenefits
				.Select(benefit => benefit.GetBenefitData<T>()).Where(benefitData => benefitData != null).ToArray();
		}

		#region Singleton.

		/// <summary>
		/// Shared instance with empty MainBenefits and every other field at its default value.
		/// </summary>
		public static readonly PaymentPageTemplateOptionModel Empty = new PaymentPageTemplateOptionModel();

		#endregion
	}
}
