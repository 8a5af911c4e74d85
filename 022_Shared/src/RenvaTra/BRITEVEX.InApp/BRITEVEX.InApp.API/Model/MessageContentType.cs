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

        // the name another version gives a message whose content type the server did not give (NewsFeedBackgroundImagesLoader
        // loads its asset from its url): here that is None, which UserMessageModelConverter clarifies from the url
        Unknown = None
    }
}
