/*
 * Attaches a behavior type to a target. AttachBehavior returns the behavior, while
 * TryAttachBehavior reports success through a bool and an out value.
 */
namespace SYDENOR.Common.UI
{
    public interface ISceneBehaviorProcessor
    {
        TSceneBehavior AttachBehavior<TSceneBehavior>(ISceneBehaviorTarget target)
            where TSceneBehavior : ISceneBehavior;

        bool TryAttachBehavior<TSceneBehavior>(ISceneBehaviorTarget target, out TSceneBehavior behavior)
            where TSceneBehavior: ISceneBehavior;
    }
}
