/*
 * Extends the additional free-spins popup so the background sound component switches to LowSound
 * while the Scatter or BeginFreeSpins state runs with additional free spins, and switches back to
 * HighSound on exit. It also shows a popup when a scatter raises the free-spin count. Handlers
 * attach to state-machine events in OnStart and detach in OnStop. The enter and exit music
 * handlers are both gated by IsAdditionalFreespins, so any override of that check changes both
 * sides together.
 */
using Evtero;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components
{
	internal class AdditionalLowSoundFreeSpinsPopupComponent : AdditionalStartFreespinPopupComponent
	{
		private readonly FreeSpinsSoundWithStatesComponent _sound;

		public AdditionalLowSoundFreeSpinsPopupComponent(
			IOverlayFactory loadingOverlayFactory,
			MachinesUIFactory uiFactory,
			FreeSpinsSoundWithStatesComponent sound
		) : base(loadingOverlayFactory, uiFactory)
		{
			_sound = sound;
		}

		protected override void OnStart()
		{
			base.OnStart();
			StateMachine.Scatter.Entering += PreserveBackgroundMusic;
			StateMachine.Scatter.ParamedEntered += OnScatterParamedEntered;
			StateMachine.Scatter.Exited += ReleaseBackgroundMusic;
			StateMachine.BeginFreeSpins.ParamedEntering += PreserveBackgroundMusic;
			StateMachine.BeginFreeSpins.ParamedExited += ReleaseBackgroundMusic;
		}

		protected override void OnStop()
		{
			base.OnStop();
			StateMachine.Scatter.Entering -= PreserveBackgroundMusic;
			StateMachine.Scatter.ParamedEntered -= OnScatterParamedEntered;
			StateMachine.Scatter.Exited -= ReleaseBackgroundMusic;
			StateMachine.BeginFreeSpins.ParamedEntering -= PreserveBackgroundMusic;
			StateMachine.BeginFreeSpins.ParamedExited -= ReleaseBackgroundMusic;
		}

		/// <summary>
		/// Acts only when a previous response exists. If the current free-spin count is above the
		/// previous one (for example 10 against 8), it awaits the popup and then resumes the state
		/// machine. With a null previous, it shows no popup and makes no Resume call.
		/// </summary>
		protected virtual async void OnScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (previous != null)
			{
				if (current.FreeSpins.Count > previous.FreeSpins.Count)
				{
					var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup(current, previous));
				}

				StateMachine.Resume();
			}
		}

		private void PreserveBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
		{
			if (IsAdditionalFreespins(current, previous))
			{
				PreserveBackgroundMusic();
			}
		}

		private void ReleaseBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
		{
			if (IsAdditionalFreespins(current, previous))
			{
				ReleaseBackgroundMusic();
			}
		}

		/// <summary>
		/// Adds the sound object to the tickable tree before calling LowSound.
		/// ReleaseBackgroundMusic runs in reverse order: HighSound, then removal.
		/// </summary>
		private void PreserveBackgroundMusic()
		{
			GameEnvironment.TickableObject.AddChild(_sound.Sound);
			_sound.LowSound();
		}

		private void ReleaseBackgroundMusic()
		{
			_sound.HighSound();
			GameEnvironment.TickableObject.RemoveChild(_sound.Sound);
		}
	}
}
