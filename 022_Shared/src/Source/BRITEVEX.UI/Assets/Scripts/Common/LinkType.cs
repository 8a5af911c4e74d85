/*
 * Link kinds with explicit values: None 0, DeepLink 1, DeferredDeeplink 2.
 */
namespace BRITEVEX.Shared.Common
{
    public enum LinkType
    {
        None = 0,
        DeepLink = 1,
        DeferredDeeplink = 2
    }
}
