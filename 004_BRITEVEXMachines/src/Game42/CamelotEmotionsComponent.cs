/*
 * During free spins, plays the emotion reaction for the summed WinAmount of the current win lines;
 * outside free spins, uses the base reaction.
 */
using Evtero;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    internal class CamelotEmotionsComponent : EmotionsGameComponent
    {
        public CamelotEmotionsComponent(Game game, BetManager betManager) : base(game, betManager)
        {
        }
        
        protected override void OnReelStop(SpinResponseEx current, SpinResponseEx previous)
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                // With no win lines the sum is 0.
                Play(current.WinLines.Sum(p => p.WinAmount));
            }
            else
            {
                base.OnReelStop(current, previous);
            }
        }
    }
}
