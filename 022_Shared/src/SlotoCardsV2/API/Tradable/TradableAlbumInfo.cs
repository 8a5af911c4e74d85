/*
 * Album id, name and cards. The id-only constructor leaves the name empty and the cards an empty
 * array; the other constructor copies the given sequence into a new array.
 */
namespace BRITEVEX.SlotoCardsV2.API.Tradable
{
  using System.Collections.Generic;
  using System.Linq;

  public class TradableAlbumInfo
  {
    public readonly int Id;

    public readonly string Name = string.Empty;

    public TradableCardInfo[] Cards = new TradableCardInfo[0];

    public TradableAlbumInfo(int id)
    {
      this.Id = id;
    }

    public TradableAlbumInfo(int id, string name, IEnumerable<TradableCardInfo> cards)
    {
      this.Id = id;
      this.Name = name;
      this.Cards = cards.ToArray();
    }
  }
}
