/*
 * Creates the collectibles service on first use and subscribes it, finishing synchronously.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.SlotoCards.API.Service;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitializeCollectiblesSubscriptionExtender : TaskResultNodeBase
    {
        private readonly Lazy<ICollectiblesService> _collectiblesServiceLazy;

        public InitializeCollectiblesSubscriptionExtender(Lazy<ICollectiblesService> collectiblesServiceLazy)
        {
            _collectiblesServiceLazy = collectiblesServiceLazy;
        }

        public override Task Execute()
        {
            // Reading Value here creates the service when this step runs if it has not been
            // created yet, rather than when the extender is constructed.
            _collectiblesServiceLazy.Value.Subscribe();
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
