/*
 * Adds a looping free-spins sound to the start-free-spins popup. The sound is attached to the
 * tickable object only while the BeginFreeSpins state is active. OnInitialize must run first so
 * that _freeSpinsSound is set before the state handlers subscribed in OnStart can fire.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.Sound;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game305
{
	internal class KissVampireStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
	{
		private BaseSoundSceneObject _freeSpinsSound;

		public KissVampireStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : 
			base(loadingOverlayFactory, uiFactory)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Takes the first component of the "reels_free_spin" scene object. The cast throws if
			// that component is not a BaseSoundSceneObject.
			_freeSpinsSound = (BaseSoundSceneObject)GameEnvironment.RootScene.FindById<SceneObject>("reels_free_spin").Components.All[0];
			_freeSpinsSound.Loop = true;
		}

		protected override void OnStart()
		{
			// Subscribes before base.OnStart, so the handlers are in place before the base
			// component starts.
			StateMachine.BeginFreeSpins.Entered += AddSoundToTickable;
			StateMachine.BeginFreeSpins.Exited += RecoverSoundOnTickable;
			base.OnStart();
		}

		protected override void OnStop()
		{
			// Unsubscribes the same two handlers, so a later restart does not attach the sound
			// twice.
			StateMachine.BeginFreeSpins.Entered -= AddSoundToTickable;
			StateMachine.BeginFreeSpins.Exited -= RecoverSoundOnTickable;
			base.OnStop();
		}

		private void AddSoundToTickable()
		{
			// Attaching the sound to the tickable object is what keeps it updated while free spins
			// begin, and removing it on exit stops those updates.
			GameEnvironment.TickableObject.AddChild(_freeSpinsSound);
		}

		private void RecoverSoundOnTickable()
		{
			GameEnvironment.TickableObject.RemoveChild(_freeSpinsSound);
		}
	}
}
