/*
 * Converts GalleryOpenSource values to strings and back.
 */
namespace BRITEVEX.SlotoCardsV2.API.Gallery
{
    public interface IGalleryOpenSourceConverter
    {
        string ConvertToString(GalleryOpenSource openSource);
        GalleryOpenSource ConvertToSource(string sourceName);
    }
}
