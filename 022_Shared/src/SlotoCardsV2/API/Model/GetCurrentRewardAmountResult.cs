/*
 * Mutable result holder with one double amount, zero by default.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
  public class GetCurrentRewardAmountResult
  {
    public double Amount;
  }
}
