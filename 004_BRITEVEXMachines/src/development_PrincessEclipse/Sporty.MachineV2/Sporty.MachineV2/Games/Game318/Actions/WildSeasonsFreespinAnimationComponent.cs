/*
 * For gift free spins, plays the wild animation built by WildSeasonsActionPlanBuilder before the
 * base gift animation. ViewReels is passed by ref, so the builder may replace it before the base
 * animation uses the response. Otherwise only the base animation runs.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsFreespinAnimationComponent : FreespinAnimationComponent
    {
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var wildApb = (WildSeasonsActionPlanBuilder)apb;

            return GameEnvironment.SlotState.IsGiftFreeSpins 
                ? new SequenceAction(wildApb.BuildRegularSpinWildAnimation(ref response.ViewReels),
                                     base.CreateGiftFreeSpinAnimation(apb, response))
                : base.CreateGiftFreeSpinAnimation(apb, response);
        }
    }
}
