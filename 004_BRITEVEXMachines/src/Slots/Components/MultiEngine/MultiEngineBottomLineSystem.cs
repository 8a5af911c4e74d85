/*
 * Pairs a calculate system and a render system for one reel engine and forwards register, activate
 * and deactivate to both, calculate system first.
 */
using BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    class BottomLineSystem
    {
        public readonly BottomLineCalculateSystem CalculateSystem;
        public readonly BottomLineRenderSystem RenderSystem;

        public BottomLineSystem(ReelEngine reelEngine,
            double offsetRatio)
        {
            // The render system is built from the calculate system, so the calculate system must
            // be created first.
            CalculateSystem = BottomLineCalculateSystemBuilder.Build(reelEngine);
            RenderSystem = BottomLineRenderSystemBuilder.Build(reelEngine, CalculateSystem, offsetRatio);
        }

        public void Register()
        {
            CalculateSystem.Register();
            RenderSystem.Register();
        }

        public void Activate()
        {
            CalculateSystem.Activate();
            RenderSystem.Activate();
        }

        public void Deactivate()
        {
            CalculateSystem.Deactivate();
            RenderSystem.Deactivate();
        }
    }
}
