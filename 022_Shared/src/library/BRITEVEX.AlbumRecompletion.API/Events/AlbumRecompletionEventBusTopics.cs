/*
 * Topic name string for the album recompletion event bus.
 */
namespace BRITEVEX.AlbumRecompletion.API.Events
{
    public static class AlbumRecompletionEventBusTopics
    {
        public const string AlbumRecompletion = "SM.AlbumRecompletion";
    }
}
