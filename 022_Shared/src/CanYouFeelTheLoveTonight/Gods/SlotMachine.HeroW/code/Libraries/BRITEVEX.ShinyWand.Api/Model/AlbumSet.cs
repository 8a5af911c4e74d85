/*
 * Progress for one set: its id and its collected count, stored as given; the album validator
 * requires the count to be at least 0.
 */
namespace BRITEVEX.ShinyWand.Album.Model
{
    public class AlbumSet
    {
        public readonly int SetId;
        public readonly int Collected;

        public AlbumSet(int setId, int collected)
        {
            SetId = setId;
            Collected = collected;
        }
    }
}
