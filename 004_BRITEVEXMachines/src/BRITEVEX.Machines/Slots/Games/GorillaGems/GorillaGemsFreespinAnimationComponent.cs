/*
 * Puts the sticky wild animation in front of free-spin results. Every free-spin animation, and
 * every scatter animation while free spins are active, first runs the gorilla gems builder's wild
 * animation and then the base animation.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game311
{
    internal class GorillaGemsFreespinAnimationComponent : FreespinAnimationComponent
    {
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb,
            SpinResponseEx response)
        {
            // The sequence lets the new wilds stick, including their sound and delay, before the
            // base free-spin animation starts.
            return new SequenceAction(CreateFreeSpinWildAnimation(apb, response),
                base.CreateFreeSpinAnimation(apb, response));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb,
            SpinResponseEx response)
        {
            // Outside free spins the scatter animation is left unchanged, so no wilds stick in the
            // base game.
            return GameEnvironment.SlotState.IsFreespins
                ? new SequenceAction(CreateFreeSpinWildAnimation(apb, response), base.CreateScatterAnimation(apb, response))
                : base.CreateScatterAnimation(apb, response);
        }

        private AbstractIntervalAction CreateFreeSpinWildAnimation(BaseActionPlanBuilder apb,
            SpinResponseEx response)
        {
            // The cast throws if the installed builder is not a GorillaGemsActionPlanBuilder.
            var gorillaGemActionPb = (GorillaGemsActionPlanBuilder) apb;
            return gorillaGemActionPb.BuildFreeSpinsWildAnimation(response.ViewReels);
        }
    }
}
