/*
 * Request parameter carrying the user ids whose short profiles are wanted.
 */
namespace BRITEVEX.Profile.API.Events.Params
{
    public class ShortProfileGettingParams
    {
        public readonly string[] UserIds;

        public ShortProfileGettingParams(string[] userIds)
        {
            UserIds = userIds;
        }
    }
}
