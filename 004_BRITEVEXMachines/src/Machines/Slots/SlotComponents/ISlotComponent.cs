/*
 * Slot component lifecycle contract extending IResourceLoader, covering initialization, data and
 * model injection, start, resource setup and teardown, and Autofac scope assignment.
 */
using Autofac;

namespace BRITEVEX.Machines.Bind
{
    public interface ISlotComponent : IResourceLoader
    {
        void Initialize();

        void SetData(object param);

        void SetModel(object param);

        void ResourcesDispose();

        void Start();

        void ResourcesInitialize();

        void ResourcesDeinitialize();

        bool ResourcesHasAny { get; }

        void WithScope(ILifetimeScope scope);
    }
}
