/*
 * Disposes each resource reference the feature monitors and detaches its instance node from its
 * parent in the scene graph.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    using ResourceManagement_new;
    using Evtero.Ext;
    using Evtero.Scene.V3;
    using Evtero.Components;

    public abstract class FeatureResourceMonitorBase : FeatureResourceMonitorBaseCore
    {
        public override void Dispose()
        {
            foreach (var resourceReference in ResourceReferences)
            {
	            // The instance is captured before the reference is disposed, so the node can still
	            // be found and removed from its parent afterwards.
	            var node = resourceReference.Instance;
                resourceReference.DisposeIfNotNull();

				// если ресурс загружался как scene, нужно удалить его iScene из контейнера
	            if (node?.Parent != null)
	            {
		            node.Parent.RemoveChild(node, ComponentRemoveMode.DisposeAndFree);
	            }
            }
        }
    }
}
