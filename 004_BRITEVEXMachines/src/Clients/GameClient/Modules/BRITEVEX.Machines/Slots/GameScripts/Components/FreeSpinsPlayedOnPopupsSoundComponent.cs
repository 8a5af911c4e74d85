namespace BRITEVEX.Machines.Slots.Components
{
	using BRITEVEX.Machines.Models;
	using BRITEVEX.Shared;
	using BRITEVEX.Shared.GameScript.Models;
	using BRITEVEX.Shared.Sound;

	/// <summary>
	/// The free spins background sound component.
	/// </summary>
	internal class FreeSpinsPlayedOnPopupsSoundComponent : FreeSpinsInfiniteSoundComponent
	{
		#region Methods

		/// <summary>
		/// The on start.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
			this.StateMachine.BeginFreeSpins.Entered += this.AddToTickable;
			this.StateMachine.BeginFreeSpins.Exited += this.RemoveFromTickable;
		}

		/// <summary>
		/// The on stop.
		/// </summary>
		protected override void OnStop()
		{
			this.StateMachine.BeginFreeSpins.Entered -= this.AddToTickable;
			this.StateMachine.BeginFreeSpins.Exited -= this.RemoveFromTickable;
			base.OnStop();
		}

		/// <summary>
		/// The on start free spins.
		/// </summary>
		private void AddToTickable()
		{
			this.GameEnvironment.TickableObject.AddChild(this._bgSound);
			this.RestoreBackgroundSound();
		}

		/// <summary>
		/// The on stop free spins.
		/// </summary>
		private void RemoveFromTickable()
		{
			this.GameEnvironment.TickableObject.RemoveChild(this._bgSound);
		}

		#endregion
	}
}
