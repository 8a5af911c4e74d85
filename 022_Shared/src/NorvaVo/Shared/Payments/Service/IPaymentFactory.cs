/*
 * Builds Payment objects for a purchase type, setting the product name alone or together with a
 * given purchase; other properties keep their defaults.
 */
using InAppPurchases;

namespace BRITEVEX.Shared.Payments.Service
{
	public class PaymentFactory<TPurchase> : IPaymentFactory<Payment<TPurchase>, TPurchase> where TPurchase : Purchase
	{
		public Payment<TPurchase> Create(string productName)
		{
			return new Payment<TPurchase>
			{
				ProductName = productName
			};
		}

		public Payment<TPurchase> Create(string productName, TPurchase purchase)
		{
			return new Payment<TPurchase>
			{
				ProductName = productName,
				Purchase = purchase
			};
		}
	}
}
