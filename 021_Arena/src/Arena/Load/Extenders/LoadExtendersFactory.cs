/*
 * Resolves graph builder extenders by type from the Autofac component context it receives.
 */
using Autofac;
using SYDENOR.Common.Utils.TasksGraph;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LoadExtendersFactory
    {
        private readonly IComponentContext _componentContext;

        public LoadExtendersFactory(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        /// <summary>
        /// Autofac throws if T has no registration.
        /// </summary>
        public T Get<T>() where T : IGraphBuilderExtender
            => _componentContext.Resolve<T>();
    }
}
