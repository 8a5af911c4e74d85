/*
 * Empty static class; it declares no members.
 */
namespace SYDENOR.Common.Analytics.API.Actions
{
    public static class AceMiniGameViewAction
    {
    }
}
