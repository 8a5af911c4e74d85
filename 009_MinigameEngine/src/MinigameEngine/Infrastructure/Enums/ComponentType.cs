/*
 * Component kind; ButtonSet is the default when no value is configured.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum ComponentType
    {
        ButtonSet,
        Share
    }
}
