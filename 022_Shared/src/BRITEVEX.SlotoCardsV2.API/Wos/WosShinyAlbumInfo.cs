/*
 * Immutable link between a regular album id and its shiny album id, plus a caller-supplied
 * read-only int-to-int card map.
 */
namespace BRITEVEX.SlotoCardsV2.API.Wos
{
  using System.Collections.Generic;

  public class WosShinyAlbumInfo
  {
    public WosShinyAlbumInfo(int regulartAlbumId, int shinyAlbumId, IReadOnlyDictionary<int, int> cardsMap)
    {
      this.RegularAlbumId = regulartAlbumId;
      this.ShinyAlbumId = shinyAlbumId;
      this.CardsMap = cardsMap;
    }

    public int RegularAlbumId { get; }

    public int ShinyAlbumId { get; }

    public IReadOnlyDictionary<int, int> CardsMap { get; }
  }
}
