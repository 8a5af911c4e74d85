/*
 * Event names for the album recompletion event bus; each value equals its member name, but they
 * are literals, so renaming a member keeps the old string unless the literal is changed too.
 */
namespace BRITEVEX.AlbumRecompletion.API.Events
{
    public static class AlbumRecompletionEventBusEvents
    {
        public const string OpenAlbumRecompletion = "OpenAlbumRecompletion";
        public const string StartNewAlbumRound = "StartNewAlbumRound";
        public const string StartConversionDuplicates = "StartConversionDuplicates";
        public const string GetConversionDuplicatesInfo = "GetConversionDuplicatesInfo";
        public const string ConversionDuplicatesUpdated = "ConversionDuplicatesUpdated";
    }
}
