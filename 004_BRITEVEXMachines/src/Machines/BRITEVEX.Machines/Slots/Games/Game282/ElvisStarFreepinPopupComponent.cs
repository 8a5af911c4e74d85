/*
 * Keeps the free spins stack sound attached to the environment's tickable object only while the
 * state machine is in BeginFreeSpins. It is added on entering that state and removed once the
 * state is exited. The handlers are attached before base.OnStart and removed before base.OnStop.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game282
{
    public class ElvisStarFreepinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private BaseSoundSceneObject _freeSpinsStackSound;

        public ElvisStarFreepinPopupComponent(
            IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Requires a scene object with id free_spins_stack_sound that holds at least one sound
            // object, because [0] is read without a check.
            _freeSpinsStackSound = GameEnvironment.RootScene.FindById<SceneObject>("free_spins_stack_sound").FindByType<BaseSoundSceneObject>()[0];
        }

        protected override void OnStart()
        {
            StateMachine.BeginFreeSpins.Entering += AddSoundToTickable;
            StateMachine.BeginFreeSpins.Exited += RecoverSoundOnTickable;
            base.OnStart();
        }
        
        protected override void OnStop()
        {
            StateMachine.BeginFreeSpins.Entering -= AddSoundToTickable;
            StateMachine.BeginFreeSpins.Exited -= RecoverSoundOnTickable;
            base.OnStop();
        }

        private void AddSoundToTickable()
        {
            GameEnvironment.TickableObject.AddChild(_freeSpinsStackSound);
        }

        private void RecoverSoundOnTickable()
        {
            GameEnvironment.TickableObject.RemoveChild(_freeSpinsStackSound);
        }
    }
}
