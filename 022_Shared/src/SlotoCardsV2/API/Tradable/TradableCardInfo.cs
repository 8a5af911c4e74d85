/*
 * Immutable pair of a card id and how many of that card.
 */
namespace BRITEVEX.SlotoCardsV2.API.Tradable
{
  public class TradableCardInfo
  {
    public readonly int Id;

    public readonly int Count;

    public TradableCardInfo(int id, int count)
    {
      this.Id = id;
      this.Count = count;
    }
  }
}
