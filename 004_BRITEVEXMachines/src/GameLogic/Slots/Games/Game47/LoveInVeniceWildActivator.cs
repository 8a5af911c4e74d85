/*
 * Wild activator that adds to the base render-target behaviour: it hides the reel's stopped entity
 * while a wild animation runs and shows it again when the animation stops.
 */
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game47
{
    internal class LoveInVeniceWildActivator : RenderTargetWildActivator
    {
        public LoveInVeniceWildActivator(SceneObject renderer, SceneObject[] reels)
            : base(renderer, reels)
        {
        }

        public override void Start(IReelActivatorParameters parameters)
        {
            base.Start(parameters);

            SetVisible(parameters,false);
        }

        public override void Stop(IReelActivatorParameters parameters)
        {
            base.Stop(parameters);

            SetVisible(parameters, true);
        }

        private void SetVisible(IReelActivatorParameters parameters, bool visible)
        {
            // The cycle animation id hides or shows nothing. Otherwise AnimationNumber picks the
            // stopped entity on the given reel, and Engine must already be set.
            if (parameters.AnimationNumber == CycleId)
                return;

            var reel = parameters.ReelNumber;
            var iconNumber = parameters.AnimationNumber;
            var entity = Engine.GetStopedEntity(reel, iconNumber);
            Engine.SetVisible(entity, visible);
        }
    }
}
