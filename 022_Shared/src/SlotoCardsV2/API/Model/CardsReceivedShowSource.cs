/*
 * Two string constants, each holding the same text as its name.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
  public class CardsReceivedShowSource
  {
    public const string Default = "Default";

    public const string AlbumOpening = "AlbumOpening";
  }
}
