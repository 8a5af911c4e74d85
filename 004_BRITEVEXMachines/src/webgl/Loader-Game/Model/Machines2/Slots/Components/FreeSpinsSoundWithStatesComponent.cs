/*
 * Replaces playing and stopping the sound directly with events posted to the sound object's state
 * machine, so that machine's states control playback. Both start and HighSound post "sound", while
 * the low and stop cases post "low_sound" and "stop_sound".
 */
using Evtero;
using Evtero.Events;

namespace BRITEVEX.Machines.Slots.Components
{
    public class FreeSpinsSoundWithStatesComponent : FreeSpinsInfiniteSoundComponent
    {
        protected override void EndBgSound()
        {
            _bgSoundObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("stop_sound")));
        }

        protected override void StartBgSound()
        {
            _bgSoundObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("sound")));
        }

        protected internal virtual void LowSound()
        {
            _bgSoundObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("low_sound")));
        }

        protected internal virtual void HighSound()
        {
            _bgSoundObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("sound")));
        }
    }
}
