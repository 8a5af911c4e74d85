namespace SocialNetwork
{
    // Where a deep link came from, as the tracking params of a deferred app link name it.
    public static class ISocialNetworkExtensions
    {
        // Value chosen: no file of the first commit gives the origin names.
        public const string FacebookOrigin = "facebook";

        // The tracking params' key that marks a link as come through this origin ("facebook_click").
        // Key form chosen: no file of the first commit gives it.
        public static string CreateTrackingKey(this string origin)
        {
            return origin + "_click";
        }
    }
}
