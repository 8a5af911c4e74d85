/*
 * Configures a behavior instance; it is contravariant in the behavior type.
 */
namespace SYDENOR.Common.UI
{
    public interface ISceneBehaviorSetup<in TSceneBehavior>
        where TSceneBehavior : ISceneBehavior
    {
        void SetupBehavior(TSceneBehavior behavior);
    }
}
