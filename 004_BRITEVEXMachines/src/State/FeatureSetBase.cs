/*
 * Maps the Core factory hooks to typed ones. Subclasses override CreateFeatureActionSource and
 * CreateFeatureResourceMonitor to return the Base-typed objects. Both default to null, which
 * leaves the feature set without an action source or resource monitor.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    using Games.Common.ResourceManagement_new;
    using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

    public abstract class FeatureSetBase : FeatureSetBaseCore
    {
        protected virtual FeatureActionSourceBase CreateFeatureActionSource()
        {
            return null;
		}
        protected override FeatureActionSourceBaseCore CreateFeatureActionSourceBase()
        {
            return CreateFeatureActionSource();
        }

        protected virtual FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return null;
        }

        protected override FeatureResourceMonitorBaseCore CreateFeatureResourceMonitorBase()
        {
            return CreateFeatureResourceMonitor();
        }
    }
}
