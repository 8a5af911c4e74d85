/*
 * Decides whether a postponed condition is handled on a ShowPopupInCustomOrderEvent or on the
 * state-machine event. The custom path applies when the current spin shows an expanding wild
 * outside free spins, and the state-machine path applies in every other case. The two predicates
 * are exact opposites for the same spin.
 */
using Core.Controllers.Infra.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsPostponedConditionComponent : PostponedConditionComponent
    {
        /// <summary>
        /// When this is null, Params.WildIcons is used as the set of icons to look for.
        /// </summary>
        public int[] ExpandingWildIconIds;

        public override bool ShouldHandleCustomEvent(IEvent e)
        {
            return e is ShowPopupInCustomOrderEvent && IsExpandingWildOnViewReels() && !GameEnvironment.SlotState.IsFreespins;
        }

        /// <summary>
        /// The current and previous responses are ignored; the check reads the MakeRequest state's
        /// response instead.
        /// </summary>
        public override bool ShouldHandleStateMachineEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            return !IsExpandingWildOnViewReels() || GameEnvironment.SlotState.IsFreespins;
        }

        public bool IsExpandingWildOnViewReels()
        {
            ResponseState<SpinResponseEx> spinState = GameEnvironment.GameStateMachine.MakeRequest;

            bool hasExpandingWildSymbol = ReelsProbe.DoReelsContainSymbolWithIndex(
                spinState.CurrentResponse.ViewReels,
                ExpandingWildIconIds ?? Params.WildIcons.ToArray());
            return hasExpandingWildSymbol;
        }
    }
}
