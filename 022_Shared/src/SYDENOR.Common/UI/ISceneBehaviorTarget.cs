/*
 * Target that accepts behaviors and reports whether a behavior type is supported. A typed variant
 * adds a strongly typed AttachBehavior overload.
 */
namespace SYDENOR.Common.UI
{
    public interface ISceneBehaviorTarget
    {
        void AttachBehavior(ISceneBehavior behavior);

        bool IsBehaviorSupported<TSceneBehavior>()
            where TSceneBehavior : ISceneBehavior;
    }

    public interface ISceneBehaviorTarget<in TSceneBehavior> : ISceneBehaviorTarget
        where TSceneBehavior: ISceneBehavior
    {
        void AttachBehavior(TSceneBehavior behavior);
    }
}
