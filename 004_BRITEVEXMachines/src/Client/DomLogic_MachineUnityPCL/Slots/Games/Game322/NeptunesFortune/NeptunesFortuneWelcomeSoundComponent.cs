/*
 * Plays a welcome sound once, on the first transition from init to idle or to respins recovery.
 * Initialization takes the first BaseSoundSceneObject under the welcome_sound object, adds it to
 * the tickable object and subscribes to both transitions. The first trigger unsubscribes from both
 * and starts playback. When playback finishes, the sound is removed from the tickable object
 * again.
 */
using Evtero.Scene;
using ReelsEngine.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.RespinsSlot;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneWelcomeSoundComponent : SlotComponentBase
    {
        private BaseSoundSceneObject _welcomeSound;
        private RespinsGameStateMachine<SpinResponseEx> _respinsStateMachine;

        protected override void OnInitialize()
        {
            _welcomeSound = GameEnvironment.RootScene.FindById<SceneObject>(new Evtero.FastString("welcome_sound")).FindByType<BaseSoundSceneObject>()[0];
            // Requires the game state machine to be a RespinsGameStateMachine<SpinResponseEx>;
            // otherwise this is null and Subscribe fails.
            _respinsStateMachine = GameEnvironment.GameStateMachine as RespinsGameStateMachine<SpinResponseEx>;
            GameEnvironment.TickableObject.AddChild(_welcomeSound);
            Subscribe();
        }

        private void Subscribe()
        {
            _respinsStateMachine.InitToIdle.Triggered += PlayWelcomeSound;
            _respinsStateMachine.InitToRespinsRecovery.Triggered += PlayWelcomeSound;
        }

        private void Unsubscribe()
        {
            _respinsStateMachine.InitToIdle.Triggered -= PlayWelcomeSound;
            _respinsStateMachine.InitToRespinsRecovery.Triggered -= PlayWelcomeSound;
        }

        private void PlayWelcomeSound(Evtero.Events.Event e)
        {
            Unsubscribe();
            _welcomeSound.Player.Play();
            // The finish handler is attached after Play and detaches itself once it runs.
            _welcomeSound.Player.PlayingFinished += PlayerOnPlayingFinished;
        }

        private void PlayerOnPlayingFinished()
        {
            GameEnvironment.TickableObject.RemoveChild(_welcomeSound);
            _welcomeSound.Player.PlayingFinished -= PlayerOnPlayingFinished;
        }
    }
}
