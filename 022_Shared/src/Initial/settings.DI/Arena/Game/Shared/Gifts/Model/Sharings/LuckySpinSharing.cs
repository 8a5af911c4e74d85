/*
 * Sharing payload with a multiplier and an amount, both readonly, reporting the LuckySpin event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class LuckySpinSharing: SharingBase
	{
		public readonly double Multiplier;
		public readonly double Amount;

		public LuckySpinSharing(double multiplier, double amount)
		{
			this.Multiplier = multiplier;
			this.Amount = amount;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.LuckySpin;}
		}
	}
}
