/*
 * Immutable pair of root name and source for a social login command, both fixed at construction.
 */
namespace BRITEVEX.SocialLogin.API.Command
{
    public class SocialLoginParams
    {
        public readonly string RootName;
        public readonly string Source;

        public SocialLoginParams(string rootName, string source)
        {
            RootName = rootName;
            Source = source;
        }
    }
}
