/*
 * Immutable set of inputs for an out-of-coins flow run: the controller whose stop token and popups
 * the flow uses, the lifetime scope used to resolve bet services, and the bet amounts.
 */
using Autofac;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.PlayOnLowBet.Params
{
    public class OutOfCoinsFlowParams
    {
        public readonly ControllerBase ParentController;
        public readonly ILifetimeScope Scope;

        public readonly double TotalBet;
        public readonly double MinBet;

        public OutOfCoinsFlowParams(ControllerBase parentController, double totalBet, double minBet, ILifetimeScope scope)
        {
            ParentController = parentController;
            TotalBet = totalBet;
            MinBet = minBet;
            Scope = scope;
        }
    }
}
