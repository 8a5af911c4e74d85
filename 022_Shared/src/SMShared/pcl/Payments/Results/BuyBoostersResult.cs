/*
 * Plain data holders for purchase outcomes: the base keeps fields common to purchases, and the
 * booster result adds duration, multiplier, level digit and type.
 */
using BRITEVEX.Shared.Boosters.Models;

namespace BRITEVEX.Shared.Payments.Results
{
	public abstract class BuyResultBase
	{
		public bool IsSuccess;
		public double Cost;
		public string TransactionId;
		public int SrPoints;
	}
	
	public class BuyBoostersResult : BuyResultBase
	{
		public int TimeToFinish;
		public double Multiplier;
		public int LevelLastDigit;
		public BoosterTypes Type;
	}
}
