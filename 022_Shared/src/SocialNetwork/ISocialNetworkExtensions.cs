namespace SocialNetwork
{
    public static class ISocialNetworkExtensions
    {
        // origin names chosen: no file of the sources gives them
        public const string FacebookOrigin = "facebook";

        // key form chosen: no file of the sources gives it
        public static string CreateTrackingKey(this string origin)
        {
            return origin + "_click";
        }
    }
}
