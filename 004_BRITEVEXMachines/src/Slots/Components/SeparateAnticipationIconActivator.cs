/*
 * Drives anticipation by posting state-machine events to the non-animated icon taken from the
 * engine's icon model. Start plays "twink" and Stop returns to "default", and the duration is read
 * from the "twink" state. Engine must be set before any call.
 */
using Evtero.Ext;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    class SeparateAnticipationIconActivator : IReelAnimationActivator
    {
        private readonly int[] _anticipationIcons;

        public ReelEngine Engine { get; set; }

        public SeparateAnticipationIconActivator(int[] anticipationIcons)
        {
            _anticipationIcons = anticipationIcons;
        }

        public void Start(IReelActivatorParameters parameters)
        {
            GetAnticipationIcon(parameters.ReelNumber, parameters.IconIndex).PostStateMachineEvent("twink");
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            // An IconIndex of -1 resets every configured anticipation icon on that reel rather
            // than a single one.
            if (parameters.IconIndex == -1)
            {
                foreach (var index in _anticipationIcons)
                {
                    GetAnticipationIcon(parameters.ReelNumber, index).PostStateMachineEvent("default");
                }
            }
            else
            {
                GetAnticipationIcon(parameters.ReelNumber, parameters.IconIndex).PostStateMachineEvent("default");
            }
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            return GetAnticipationIcon(parameters.ReelNumber, parameters.IconIndex).FindStateDuration("twink");
        }

        private Evtero.Scene.SceneObject GetAnticipationIcon(int reelIndex, int iconIndex)
        {
            var handsConfetti = Engine.IconModel.Icon(reelIndex, iconIndex, false);
            // The first drawable component of the icon is the object that receives the state
            // events.
            return handsConfetti.Components.Drawable[0] as Evtero.Scene.SceneObject;
        }
    }
}
