/*
 * Icon replacer that never changes the view reels and always reports that nothing was replaced.
 */
using ReelsEngine.BaseGame.Lines;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class StubIconReplacer : IIconReplacer
    {
        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            return false;
        }
    }
}
