/*
 * Extends the shared payment base with transaction details: payment type, user, transaction id and
 * status, and two timestamps. It exposes the base state through explicit IPayment members. Its
 * validation values add the transaction id to the base set, and its text form puts the transaction
 * fields before the base description.
 */
using InAppPurchases;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;

namespace BRITEVEX.Shared.Payments.Service
{
	public class Payment<TPurchase> : PaymentBase<TPurchase>, IPayment where TPurchase : Purchase
	{
		public long TransactionNotFoundTimestamp { get; set; }
		public long TransactionNeedRetryTimestamp { get; set; }

		public PaymentType PaymentType { get; set; }
		public string UserId { get; set; }
		public string TransactionId { get; set; }
		public string TransactionStatus { get; set; }

		public override IDictionary<string, string> GetValidationValues()
		{
			var dictionary = base.GetValidationValues();
			// The key is added only when a transaction id is present, and an existing
			// transactionTicket entry from the base dictionary is overwritten.
			if (!string.IsNullOrEmpty(TransactionId))
			{
				dictionary["transactionTicket"] = TransactionId;
			}
			return dictionary;
		}

		public override string ToString()
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("PaymentType: {0}, TransactionId: {1}, UserId: {2}", PaymentType, TransactionId, UserId);
			if (!string.IsNullOrEmpty(TransactionStatus))
			{
				stringBuilder.AppendFormat(", TransactionStatus: \"{0}\"", TransactionStatus);
			}
			var baseString = base.ToString();
			// A separator is written only when the base text is non-empty, so an empty base
			// description leaves no trailing comma.
			if (!string.IsNullOrEmpty(baseString))
			{
				stringBuilder.Append(", ");
			}
			stringBuilder.Append(baseString);
			return stringBuilder.ToString();
		}

		Purchase IPayment.Purchase { get { return Purchase; } }
		string IPayment.ProductName { get { return ProductName; } set { ProductName = value; } }
		VerifyStatus IPayment.VerifyStatus { get { return VerifyStatus; } set { VerifyStatus = value; } }
		PaymentError IPayment.Error { get { return Error; } set { Error = value; } }
		string IPayment.ErrorDescription { get { return ErrorDescription; } set { ErrorDescription = value; } }
		PaymentWarning IPayment.Warning { get { return Warning; } set { Warning = value; } }
	}
}
