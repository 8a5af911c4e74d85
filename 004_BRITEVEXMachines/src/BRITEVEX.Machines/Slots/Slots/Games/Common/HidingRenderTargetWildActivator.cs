/*
 * Extends the render-target wild activator so that the stopped reel entity underneath is hidden
 * while an activation runs. Start hides the entity after the base start, and Stop shows it again
 * after the base stop.
 */
using Evtero;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    internal class HidingRenderTargetWildActivator : RenderTargetWildActivator
    {
        public HidingRenderTargetWildActivator(ControlNode renderer, ControlNode[] reels)
            : base(renderer, reels)
        {
        }

        public override void Start(IReelActivatorParameters parameters)
        {
            base.Start(parameters);
            SetVisible(parameters, false);
        }

        public override void Stop(IReelActivatorParameters parameters)
        {
            base.Stop(parameters);
            SetVisible(parameters, true);
        }

        private void SetVisible(IReelActivatorParameters parameters, bool visible)
        {
            // Activations whose animation number equals CycleId are skipped. If no stopped entity
            // is found for the reel and animation number, nothing changes.
            if (parameters.AnimationNumber != CycleId)
            {
                int reelNumber = parameters.ReelNumber;
                int animationNumber = parameters.AnimationNumber;
                Evtero.Entities.Entity entity = Engine.GetStopedEntity(reelNumber, animationNumber);
                if (entity != null)
                {
                    Engine.SetVisible(entity, visible);
                }
            }
        }
    }
}
