/*
 * Tracks spin statistics for one machine session and sends them to analytics. Entering the request
 * state starts a stopwatch, entering it counts a spin (and an autospin when autospins are on), and
 * leaving the stop state reads the elapsed time as the last spin duration. Spin-count events go
 * out periodically, and a closing event with totals goes out on dispose.
 */
using System;
using System.Diagnostics;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;


namespace BRITEVEX.Machines.Slots.Components.Analytics
{
		internal class MachineAnalyticsComponent : SlotComponentBase
		{
				private readonly RenvatraAnalytics _analytics;
				private DateTime _startTime;
				private int _spinsCount;
				private int _autoSpinsCount;
				private Stopwatch _stopwatch;
				private TimeSpan _lastSpinDuration = TimeSpan.Zero;

				public MachineAnalyticsComponent(RenvatraAnalytics analytics)
				{
						_analytics = analytics;
				}

				protected override void OnInitialize()
				{
						_startTime = DateTime.Now;
						StateMachine.MakeRequest.Entered += MakeRequestOnEntered;
						StateMachine.MakeRequest.Entering += ()=> {_stopwatch = Stopwatch.StartNew();};
						StateMachine.Stop.Exited += OnSlotStop;
				}

				private void OnSlotStop()
				{
						// The stopwatch is null until the first request starts, so a stop before
						// any request records a zero duration.
						_lastSpinDuration = _stopwatch?.Elapsed ?? TimeSpan.Zero;
						var timeInMachine = DateTime.Now - _startTime;
						// The event is sent on spins 1, 11, 21 and so on; the last value is spins
						// per minute, for example 11 spins in 5.5 minutes gives 2.
						if (_spinsCount % 10 == 1)
						{
								_analytics.LogEvent(() => new SpinCountEvent(GameId, _lastSpinDuration, _spinsCount, timeInMachine, _spinsCount / timeInMachine.TotalMinutes));
						}
				}

				protected override void OnDispose()
				{
						var timeInMachine = DateTime.Now - _startTime;
						// The closing event carries the total spins, autospins, spins per minute
						// and the duration of the last finished spin.
						_analytics.LogEvent(() => new MachineClosedEvent(GameId, _lastSpinDuration, timeInMachine, _spinsCount / timeInMachine.TotalMinutes, _spinsCount, _autoSpinsCount));
				}

				private void MakeRequestOnEntered()
				{
						_spinsCount++;
						if (GameEnvironment.SlotState.IsAutospins)
						{
								_autoSpinsCount++;
						}
				}
		}
}
