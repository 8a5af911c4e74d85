/*
 * Component behaviour; None is the default when no value is configured.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum BehaviourType
    {
        None,
        Dynamic
    }
}
