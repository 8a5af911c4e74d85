/*
 * Immutable pair of root name and source strings, set once in the constructor; nulls are kept as
 * given.
 */
namespace SYDENOR.Common.SocialNetwork
{
    public class SocialNetworkLoginParams
    {
        public SocialNetworkLoginParams(string rootName, string source)
        {
            RootName = rootName;
            Source = source;
        }

        public readonly string RootName;
        public readonly string Source;
    }
}
