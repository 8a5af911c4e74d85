/*
 * Drives the respin progress visuals: a "feature" cloud object plus a background and a frame
 * activator per reel. Start with reel -1 posts a counter or award event to the cloud and stops
 * every reel effect. With reel n, Start stops the effects on reel n-1 and starts them on reel n,
 * so calls made reel by reel move the highlight along. A reel number at or past the reel count
 * clears every reel instead. Stop resets the cloud for reel -1 and stops all reel effects.
 */
using Evtero.Scene;
using Evtero.Ext;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnRespinsActivator : IReelAnimationActivator
    {
        private readonly IReelAnimationActivator _bgActivator;
        private readonly IReelAnimationActivator _frameActivator;

        private readonly SceneObject _cloud;


        public ReelEngine Engine { get; set; }


        public AliceReturnRespinsActivator(SceneObject rootScene, IReelAnimationActivator bgActivator,
                                           IReelAnimationActivator frameActivator)
        {
            _bgActivator = bgActivator;
            _frameActivator = frameActivator;
            _cloud = rootScene.FindById<SceneObject>("feature");
        }


        public void Start(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber == -1)
            {
                // AnimationNumber 3 posts "count2", and any negative number posts "award".
                _cloud.PostStateMachineEvent(parameters.AnimationNumber >= 0 ? string.Format("count{0}", parameters.AnimationNumber - 1) : "award");
                StopAllAnticipators();
                return;
            }

            // Reel 0 has no earlier reel whose effects need stopping.
            if (parameters.ReelNumber > 0)
            {
                // Each inner call gets fresh parameters holding only the reel index, with the
                // other fields fixed at 0, 0, 1.
                _bgActivator.Stop(new ReelActivatorParameters(parameters.ReelNumber - 1, 0, 0, 1));
                _frameActivator.Stop(new ReelActivatorParameters(parameters.ReelNumber - 1, 0, 0, 1));
            }

            // This branch reads Engine, so Engine must be set before a Start call with a reel
            // number other than -1.
            if (parameters.ReelNumber < Engine.ReelConfig.ReelCount)
            {
                _bgActivator.Start(new ReelActivatorParameters(parameters.ReelNumber, 0, 0, 1));
                _frameActivator.Start(new ReelActivatorParameters(parameters.ReelNumber, 0, 0, 1));
            }
            else
            {
                // Past the last reel, the effects are stopped on every reel of the engine.
                for (var i = 0; i < Engine.ReelConfig.ReelCount; i++)
                {
                    _bgActivator.Stop(new ReelActivatorParameters(i, 0, 0, 1));
                    _frameActivator.Stop(new ReelActivatorParameters(i, 0, 0, 1));
                }
            }
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            if (parameters.ReelNumber == -1)
            {
                _cloud.PostStateMachineEvent("default");
            }

            StopAllAnticipators();
        }

        private void StopAllAnticipators()
        {
            // Reels 0 to 5 are stopped whatever the engine's reel count is.
            for (var i = 0; i < 6; i++)
            {
                _bgActivator.Stop(new ReelActivatorParameters(i, 0, 0, 1));
                _frameActivator.Stop(new ReelActivatorParameters(i, 0, 0, 1));
            }
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            // Always reports zero duration, whatever the parameters are.
            return 0;
        }
    }
}
