namespace BRITEVEX.InApp.API.Model
{
    public enum MessageContentType
    {
        None,

        Image,

        Video,

        /// <summary>
        /// This is not a Content type. Used to show InApp popup.
        /// </summary>
        Poll,

        /// <summary>
        /// This is not a Content type. Used to show InApp Version update popup.
        /// </summary>
        VersionUpdate,

        AlbumRecompletion,

        ChallengesPlusOffer,

        ImageWithBundle,

        AlbumRestart,
        Unknown = None
    }
}
