/*
 * Plays the welcome sound once, when the slot state machine leaves init for either idle or bonus
 * recovery. The sound object is ticked only while it is needed: it joins the tickable tree on init
 * and is removed when playback finishes.
 */
using Evtero.Scene;
using Evtero.States.ArrayStateMachine.Infra;

namespace BRITEVEX.Machines.Slots.Components
{
    public class WelcomeSoundComponent : SlotComponentBase
    {
        private BaseSoundSceneObject _welcomeSound;
        private bool _oncePlayed;

        protected override void OnInitialize()
        {
            _welcomeSound =
                GameEnvironment.RootScene.FindById<SceneObject>("welcome_sound").FindByType<BaseSoundSceneObject>()[0];
            GameEnvironment.TickableObject.AddChild(_welcomeSound);

            SubscribePlayWelcomeSoundTrigger();
            _welcomeSound.Player.PlayingFinished += () => GameEnvironment.TickableObject.RemoveChild(_welcomeSound);
        }

        protected virtual void SubscribePlayWelcomeSoundTrigger()
        {
            StateMachine.InitToIdle.Triggered += PlayWelcomeSound;
            StateMachine.InitToBonusRecovery.Triggered += PlayWelcomeSound;
        }

        protected void PlayWelcomeSound(Evtero.Events.Event e)
        {
            // _oncePlayed stops a second transition from replaying the sound.
            if (!_oncePlayed)
            {
                _welcomeSound.Player.Play();
                _oncePlayed = true;
            }
        }
    }
}
