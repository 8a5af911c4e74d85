/*
 * Finds the render target node and one node per slot column in the root scene, then installs a
 * wild activator built from them on the game environment.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    partial class RenderTargetWildActivatorComponent
    {
        private bool TryInitializeNodes()
        {
            var renderer = GameEnvironment.RootScene.BfSearch<ControlNode>("render_iconWild");
            // Without render_iconWild nothing is installed and the method returns false. Missing
            // per-column nodes stay null in the array.
            if (renderer == null)
                return false;

            var wilds = new ControlNode[Params.SlotColumns];
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                // Example: with 5 columns it looks up render_icon_0 through render_icon_4.
                wilds[i] = GameEnvironment.RootScene.BfSearch<ControlNode>(string.Format("render_icon_{0}", i));
            }
            GameEnvironment.WildActivator = CreateWildActivator(renderer, wilds);
            return true;
        }

        /// <summary>
        /// Virtual, so a derived component can supply a different activator.
        /// </summary>
        protected virtual IReelAnimationActivator CreateWildActivator(ControlNode renderer, ControlNode[] wilds)
        {
            return new RenderTargetWildActivator(renderer, wilds);
        }
    }
}
