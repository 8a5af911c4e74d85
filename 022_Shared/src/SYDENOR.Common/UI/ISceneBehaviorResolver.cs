/*
 * Resolves an instance of a requested scene behavior type.
 */
namespace SYDENOR.Common.UI
{
    public interface ISceneBehaviorResolver
    {
        TSceneBehavior Resolve<TSceneBehavior>()
            where TSceneBehavior : ISceneBehavior;
    }
}
