/*
 * Pairs a view context with a machine id to satisfy IMachineViewContext; both are fixed at
 * construction and exposed read-only.
 */
using SYDENOR.Common.UI;
using BRITEVEX.FeatureMachineCommon.Api;

namespace BRITEVEX.TrophyMachine.API.Context
{
    public class TrophyMachineContext : IMachineViewContext
    {
        public IViewContext ViewContext { get; }
        public string MachineId { get; }

        public TrophyMachineContext(IViewContext viewContext, string machineId)
        {
            ViewContext = viewContext;
            MachineId = machineId;
        }
    }
}
