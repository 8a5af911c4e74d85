/*
 * Runs the autospin loop by reacting to state-machine transitions. BeginAutospins sets the shared
 * IsAutospins flag and fires the first spin. Each MakeRequest entry counts a spin, and each Idle
 * entry fires the next spin until the count is reached, or indefinitely in until-bonus mode. A
 * stop either clears IsAutospins at once or sets _aboutToStop, which is completed on the next Stop
 * exit or Bonus entry. Every ending is logged to analytics with a reason.
 */
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Utils;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Autospins
{
	class AutospinComponent : SlotComponentBase
	{
	    private static readonly Logger Log = LogManager.Default.GetLogger("AutospinComponent");
		private const LogCategory BaseCategory = LogCategory.Feature | LogCategory.Machine;

		private readonly MachinesEventAggregator _machinesEventAggregator;
		private readonly RenvatraAnalytics _analytics;
        protected AutoSpinValue AutospinCount;
		private int _spins;
		private bool _aboutToStop;
		private bool _stopped;

	    public AutospinComponent(MachinesEventAggregator machinesEventAggregator, RenvatraAnalytics analytics)
		{
			this._machinesEventAggregator = machinesEventAggregator;
			this._analytics = analytics;
		}

		protected override void OnInitialize()
		{
			// Each handler receives the component as o and calls its members through it.
			RxExtensions.WeakSubscribe(this._machinesEventAggregator.BeginAutoSpin, this, (o, v) => o.BeginAutospins(v));
			// A user stop is not immediate. It ends autospins now only if the reels already
			// stopped since the last DoSpin; otherwise the stop is deferred.
			RxExtensions.WeakSubscribe(this._machinesEventAggregator.EndAutoSpin, this, (o, _) =>
			{
				o.LogAutospinEndedEvent(AutoSpinsFinishReason.UserStop);
				o.StopAutospin();
			});
			// Out of coins and balance too low both log OutOfCoins and stop immediately.
			RxExtensions.WeakSubscribe(this._machinesEventAggregator.OutOfCoins, this, (o, _) =>
			{
				o.LogAutospinEndedEvent(AutoSpinsFinishReason.OutOfCoins);
				o.StopAutospin(true);
			});
			RxExtensions.WeakSubscribe(this._machinesEventAggregator.BalanceToLow, this, (o, _) =>
			{
				o.LogAutospinEndedEvent(AutoSpinsFinishReason.OutOfCoins);
				o.StopAutospin(true);
			});
			this.StateMachine.Idle.Entered += IdleOnEntered;
			this.StateMachine.MakeRequest.Entering += this.MakeRequestOnEntering;
            this.StateMachine.MakeRequest.Entered += MakeRequestOnEntered;
            this.StateMachine.Stop.Exited += this.StopOnExited;
		    this.StateMachine.Scatter.ParamedEntered += ScatterOnParamedEntered;
		    this.StateMachine.Bonus.Entered += this.BonusOnEntered;

			// Re-enables the cheat area whenever autospins stop. BeginAutospins disables it.
			GameEnvironment.SlotState.StopAutospins += () =>
            {
                _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
            };
		}

        protected override void OnDispose()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                LogAutospinEndedEvent(AutoSpinsFinishReason.UserLogout);
            }
        }

		/// <summary>
		/// Only until-bonus mode ends on a scatter. The scatter must carry a nonzero minigame id
		/// and be of type MINI_GAME or PAYING.
		/// </summary>
		protected void ScatterOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!GameEnvironment.SlotState.IsAutospins || !this.AutospinCount.SpinUntilBonus) return;
		    if (current.MinigameId == 0) return;
			if (current.ScatterType != "MINI_GAME" && current.ScatterType != "PAYING") return;
			
		    LogAutospinEndedEvent(AutoSpinsFinishReason.BonusGameMenu);

		    this.StopAutospin(true);
		}

        /// <summary>
        /// _stopped records that the reels have stopped, which lets a later user stop take effect
        /// immediately. A pending deferred stop is completed here instead.
        /// </summary>
        private void StopOnExited()
        {
            this._stopped = true;
            if (HandleAboutToStop())
            {
                return;
            }

            // In fixed mode with Value 25, the stop happens after the 25th request, because _spins
            // is incremented on MakeRequest entry.
            if (_spins < this.AutospinCount.Value || this.AutospinCount.SpinUntilBonus) return;
			LogAutospinEndedEvent(AutoSpinsFinishReason.Ended);
			
            this.StopAutospin(true);
        }

        /// <summary>
        /// This runs before MakeRequestOnEntered increments _spins. With Value 25 the counter shows
        /// 25 on the first spin and 1 on the last.
        /// </summary>
        protected virtual void MakeRequestOnEntering()
		{
			if (!this.AutospinCount.SpinUntilBonus)
			{
				this._machinesEventAggregator.UpdateAutoSpinCounter.OnNext(this.AutospinCount.Value - this._spins);
			}
		}

        protected virtual void MakeRequestOnEntered()
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                this._spins++;
            }
        }

		/// <summary>
		/// No new spin starts while a deferred stop is pending, so the loop stops here and
		/// HandleAboutToStop clears the flag later.
		/// </summary>
		private void IdleOnEntered()
		{
		    if (!GameEnvironment.SlotState.IsAutospins || this._aboutToStop) return;

		    if (this._spins < this.AutospinCount.Value || this.AutospinCount.SpinUntilBonus)
		    {
				this.DoSpin();
		    }
		}

		private void BonusOnEntered()
		{
            if (HandleAboutToStop()) return;

		    if (this.AutospinCount.SpinUntilBonus)
		    {
				LogAutospinEndedEvent(AutoSpinsFinishReason.BonusGameMain);
				
			    this.StopAutospin(true);
		    }
		}

		/// <summary>
		/// Clearing _stopped means a user stop during this spin is deferred until the reels stop.
		/// </summary>
		protected virtual void DoSpin()
		{
		    _stopped = false;
		    this._machinesEventAggregator.Spin.OnNext(Unit.Nothing);
		}

		/// <summary>
		/// IsAutospins is set and the count reset before the first Spin is published, so spin
		/// handlers see autospins as running.
		/// </summary>
		private void BeginAutospins(AutoSpinValue value)
		{
		    GameEnvironment.SlotState.IsAutospins = true;
			this._machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
			this.AutospinCount = value;
            this._spins = 0;
		    this.DoSpin();
            Log.Info(BaseCategory, "Begin autospins");
			this._analytics.LogEvent(() => new AutoSpinStartedEvent(value.SpinUntilBonus ? -1 : value.Value, GameId));
		}

        /// <summary>
        /// _spins is reset in both branches. Callers therefore log the ending before calling this
        /// method, so the real count is reported.
        /// </summary>
        protected void StopAutospin(bool immidiate = false)
        {
		    if (immidiate || _stopped)
		    {
			    GameEnvironment.SlotState.IsAutospins = false;
			    Log.Info(BaseCategory, "Stop autospins");
		    }
		    else
		    {
				this._aboutToStop = true;
			}
			this._spins = 0;
		}

        private bool HandleAboutToStop()
		{
			if (!this._aboutToStop) return false;
		    this._aboutToStop = false;
		    GameEnvironment.SlotState.IsAutospins = false;
		    Log.Info(BaseCategory, "Stop autospins");
		    return true;
		}

		/// <summary>
		/// _spins is copied into a local so the event reports the count at call time, even if the
		/// factory runs after StopAutospin has reset it. Until-bonus is reported as -1.
		/// </summary>
		protected void LogAutospinEndedEvent(AutoSpinsFinishReason finishReason)
		{
			var spins = this._spins;
			this._analytics.LogEvent(
				() => new AutoSpinEndedEvent(this.AutospinCount.SpinUntilBonus ? -1 : this.AutospinCount.Value, spins, finishReason, this.GameId));
		}
	}
}
