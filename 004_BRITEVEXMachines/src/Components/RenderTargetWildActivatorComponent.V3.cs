using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// The newer scenes' half: a machine whose render target is a V3 control node gets its activator from the node
    /// overload (HidingWildActivatorComponent replaces it).
    /// </summary>
    partial class RenderTargetWildActivatorComponent
    {
        /// <summary>Makes the activator from the V3 nodes when the machine's scene has them; false for an older scene.</summary>
        private bool TryInitializeNodes()
        {
            var renderer = GameEnvironment.RootScene.BfSearch<ControlNode>("render_iconWild");
            if (renderer == null)
                return false;

            var wilds = new ControlNode[Params.SlotColumns];
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                wilds[i] = GameEnvironment.RootScene.BfSearch<ControlNode>(string.Format("render_icon_{0}", i));
            }
            GameEnvironment.WildActivator = CreateWildActivator(renderer, wilds);
            return true;
        }

        protected virtual IReelAnimationActivator CreateWildActivator(ControlNode renderer, ControlNode[] wilds)
        {
            return new RenderTargetWildActivator(renderer, wilds);
        }
    }
}
