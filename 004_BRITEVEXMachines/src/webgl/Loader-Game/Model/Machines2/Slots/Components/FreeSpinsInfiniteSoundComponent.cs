/*
 * Plays a looping background sound during free spins and autospins. On initialization it finds the
 * sound object in the root scene by id and builds a hold action whose callbacks start and stop the
 * sound. It calls Hold when free spins or autospins start and Release when they stop. Bonus,
 * scatter and begin-free-spins states stop the sound on entry while either mode is on, and restart
 * it on exit if one still is. Every step is virtual, so subclasses can change how the sound is
 * found, started and stopped.
 */
using System.Linq;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components
{
    public class FreeSpinsInfiniteSoundComponent : SlotComponentBase
    {
        protected SceneObject _bgSoundObject;
        protected BaseSoundSceneObject _bgSound;
        private protected HoldAction _soundHoldAction;

        public SceneObject SoundObject { get { return _bgSoundObject; } protected set { _bgSoundObject = value; } }

        public BaseSoundSceneObject Sound { get { return _bgSound; } protected set { _bgSound = value; } }

        /// <summary>
        /// Runs the sound lookup first, because the hold action and state handlers call methods
        /// that use _bgSound and _bgSoundObject.
        /// </summary>
        protected override void OnInitialize()
        {
            CreateBgSound();
            CreateHoldAction();
            SubscribeHoldActionOnFreeSpins();
            SubscribeHoldActionOnAutospins();
            SubscribeToStateMachine();
        }

        protected virtual void CreateBgSound()
        {
            // Searches breadth-first from the root scene for the object with the id from
            // GetBgSoundObjectId.
            _bgSoundObject = GameEnvironment.RootScene.BFSearch<SceneObject>(GetBgSoundObjectId());
            // LINQ First throws if no BaseSoundSceneObject is found under that object.
            _bgSound = _bgSoundObject.FindByType<BaseSoundSceneObject>().First();
            // Looping keeps the sound going until EndBgSound stops it.
            _bgSound.Loop = true;
        }

        protected virtual void CreateHoldAction()
        {
            _soundHoldAction = new HoldAction(StartBgSound, EndBgSound, false);
        }

        protected virtual void SubscribeHoldActionOnFreeSpins()
        {
            GameEnvironment.SlotState.StartFreeSpins += _ =>
            {
                _soundHoldAction.Hold();
            };
            GameEnvironment.SlotState.BeforeStopFreeSpins += _ =>
            {
                _soundHoldAction.Release();
            };
        }

        protected virtual void SubscribeHoldActionOnAutospins()
        {
            GameEnvironment.SlotState.StartAutospins += () =>
            {
                _soundHoldAction.Hold();
            };
            GameEnvironment.SlotState.StopAutospins += () =>
            {
                _soundHoldAction.Release();
            };
        }

        protected virtual void SubscribeToStateMachine()
        {
            StateMachine.Bonus.Entering += PlayIconSound;
            StateMachine.Bonus.Exited += RestoreBackgroundSound;
            StateMachine.Scatter.Entering += PlayIconSound;
            StateMachine.Scatter.Exited += RestoreBackgroundSound;
            StateMachine.BeginFreeSpins.Entering += PlayIconSound;
            StateMachine.BeginFreeSpins.Exited += RestoreBackgroundSound;
        }

        protected virtual void RestoreBackgroundSound()
        {
            if (ShouldRestoreBackgroundSound())
            {
                StartBgSound();
            }
        }

        /// <summary>
        /// Restarts the sound only while free spins or autospins are still on after the state
        /// exits.
        /// </summary>
        protected virtual bool ShouldRestoreBackgroundSound()
        {
            return GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins;
        }

        protected virtual void PlayIconSound()
        {
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                EndBgSound();
            }
        }

        protected virtual void StartBgSound()
        {
            _bgSound.Play();
        }

        protected virtual void EndBgSound()
        {
            _bgSound.Stop();
        }

        protected virtual string GetBgSoundObjectId()
        {
            return "reels_free_spin";
        }
    }
}
