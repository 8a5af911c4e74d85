/*
 * Static, writable minimums: album 12 and collection 3, changeable at runtime.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
  public static class SlotoCardsV2Settings
  {
    public static int MinimumSupportedAlbum = 12;

    public static int MinimumSupportedCollection = 3;
  }
}
