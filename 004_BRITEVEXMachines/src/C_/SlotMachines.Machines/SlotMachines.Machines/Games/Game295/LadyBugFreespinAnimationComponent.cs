/*
 * Wraps the free-spin animation with sound-state changes for one game. When the response has
 * winning lines, the shared sound component is switched to its low state before the base animation
 * and to its high state after it. A response with no winning lines gets the base animation
 * unchanged.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game295
{
    internal class LadyBugFreespinAnimationComponent : FreespinAnimationComponent
    {
        private FreeSpinsSoundWithStatesComponent _soundComponent;

        public LadyBugFreespinAnimationComponent(FreeSpinsSoundWithStatesComponent soundComponent)
        {
            _soundComponent = soundComponent;
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            if (response.WinLines.Count == 0)
            {
                return base.CreateFreeSpinAnimation(apb, response);
            }

            return new SequenceAction(
                new FuncAction(() => _soundComponent.LowSound(), true),
                base.CreateFreeSpinAnimation(apb, response),
                new FuncAction(() => _soundComponent.HighSound(), true));
        }
    }
}
