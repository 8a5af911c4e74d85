/*
 * Hands the loyalty service that an earlier step published under the "ILoyaltyService" key to the
 * event-streaming initializer, and finishes synchronously.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Trs.API.Contracts.Service;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitializeEventStreamingExtender : TaskResultNodeBase
    {
        private readonly EventStreamingInitializer _eventStreamingInitializer;

        public InitializeEventStreamingExtender(EventStreamingInitializer eventStreamingInitializer)
        {
            _eventStreamingInitializer = eventStreamingInitializer;
        }

        public override Task Execute()
        {
            // The as-cast gives null if the key holds another type, and that value is passed on
            // without a check.
            var loyaltyService = GetResult("ILoyaltyService") as ILoyaltyService;
            _eventStreamingInitializer.InitLoyaltyService(loyaltyService);
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
