/*
 * Field-only record for details of a completed purchase, such as coins, balance, multiplier and
 * game identifiers, with no behaviour of its own.
 */
namespace BRITEVEX.Shared.Payments.Model
{ 
  public class PurchaseSpecificInfo
  {
	  public double coinsAdded;
      public double multiplier;
      public double currentBalance;
      public int gameId;
      public int gameSubId;
      public int duration;
      public int levelLastDigit;
	}
}
