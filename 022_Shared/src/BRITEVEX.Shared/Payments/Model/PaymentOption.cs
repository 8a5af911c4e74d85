/*
 * Holds one payment offer's values as strings, with a flag marking the default.
 */
using System.Reactive.Linq;

namespace BRITEVEX.Shared.Payments.View
{
	public class PaymentOption
	{
		public int Id;
		public string Amount;
		public string Discount;
		public string Total;
		public string Cost;
		public string SRPoints;
		public string TRSPoints;
		public bool IsDefault;
	}
}
