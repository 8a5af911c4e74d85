/*
 * Exposes the TouchHook factory delegate through ITouchHookBuilder, passing the name, optional
 * subject and ignored objects straight through and returning the new hook.
 */
namespace BRITEVEX.CommonViews.Items
{
    using Evtero.Scene.V3;
    using BRITEVEX.Contracts.Common;

    public class TouchHookBuilder : ITouchHookBuilder
    {
        private readonly TouchHook.Factory _factory;

        public TouchHookBuilder(TouchHook.Factory factory)
        {
            _factory = factory;
        }

        public ITouchHook Build(string name, ContainerNode subject = null, params AbstractNode[] ignoredObjects)
        {
            return _factory(name, subject, ignoredObjects);
        }
    }
}
