/*
 * Bundles the animation player and canvas that TooltipManager passes to every tooltip and to the
 * touch solver during initialization.
 */
using Evtero.Scene.V3;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public class TooltipInitializeContext
    {
        public readonly IChannelControllable AnimationPlayer;
        public readonly AbstractNode Canvas;

        public TooltipInitializeContext(IChannelControllable animationPlayer, AbstractNode canvas)
        {
            AnimationPlayer = animationPlayer;
            Canvas = canvas;
        }
    }
}
