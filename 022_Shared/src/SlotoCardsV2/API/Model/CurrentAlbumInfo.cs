/*
 * Mutable album state; all three ids default to -1, IsLimited to false.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
  public class CurrentAlbumInfo
  {
    public int CurrentAlbumId = -1;

    public bool IsLimited;

    public int CurrentIteration = -1;

    public int PendingAlbumId = -1;
  }

}
