/*
 * String constants naming link kinds: other, deep link and deferred deep link.
 */
namespace BRITEVEX.Shared.Common {
    public class LinkTypeStr {
        public const string Other = "other";
        public const string DeepLink = "deepLink";
        public const string DeferredDeepLink = "deferredDeepLink";
    }
}
