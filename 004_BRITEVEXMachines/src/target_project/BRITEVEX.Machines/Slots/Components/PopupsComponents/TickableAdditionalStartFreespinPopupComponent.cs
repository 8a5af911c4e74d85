/*
 * Makes a named sound node tick while the state machine is in the begin-free-spins state. The node
 * is found in the root scene by SoundName at initialization, added to the tickable object when
 * that state is entered and removed when it exits. The popup behaviour itself comes from the base
 * component.
 */
using System.Linq;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    internal class TickableAdditionalStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        /// <summary>
        /// The id of the container that holds the sound player; set it before OnInitialize runs.
        /// </summary>
        public string SoundName { get; set; }

        private SoundPlayerNode _soundToPlay;

        public TickableAdditionalStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory) : base(loadingOverlayFactory)
        {
            SoundName = string.Empty;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            var container = GameEnvironment.RootScene.FindById<ContainerNode>(SoundName);

            // If the container is missing, _soundToPlay stays null; only the first SoundPlayerNode
            // inside the container is used.
            if (container != null)
            {
                _soundToPlay = container.FindByType<SoundPlayerNode>().FirstOrDefault();
            }
        }

        protected override void OnStart()
        {
            // Handlers are attached before the base starts and detached before the base stops, so
            // they cover the whole active period.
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
            GameEnvironment.TickableObject.AddChild(_soundToPlay);
        }

        private void RecoverSoundOnTickable()
        {
            GameEnvironment.TickableObject.RemoveChild(_soundToPlay);
        }

    }
}
