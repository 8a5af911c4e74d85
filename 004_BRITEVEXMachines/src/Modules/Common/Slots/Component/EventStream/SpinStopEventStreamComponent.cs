/*
 * Logs a spin-started event when the BeginMakeRequest state is entering and a spin-finished event
 * when the Stop state is entered. Both events carry the same new GUID and the game id. The
 * finished event also carries the time measured by a ControllableTimer, which is paused while the
 * component is stopped and whenever a view context locks.
 */
using System;
using Evtero.Ext;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Utils;
using Event = EventStreaming.EventStreamEvent;

namespace BRITEVEX.Machines.Slots.Components.EventStream
{
    public class SpinStopEventStreamComponent : SlotComponentBase
    {
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// This timer runs on the game's frame pulse, so the measured time follows that pulse
        /// rather than the wall clock.
        /// </summary>
        private readonly ControllableTimer _timer;

        private MachinesViewContext _globalViewContext;
        private MachinesViewContext _gameViewContext;

        private string _guid;

        public SpinStopEventStreamComponent(RenvatraAnalytics analytics, Evtero.Game game)
        {
            _analytics = analytics;
            _timer = new ControllableTimer(game.FramePulse);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The global field is filled from ViewContext, not from GlobalViewContext.
            _globalViewContext = (MachinesViewContext)ViewContext;
            _gameViewContext = (MachinesViewContext)GameViewContext;
        }

        protected override void OnStart()
        {
            base.OnStart();

            _timer.Resume();

            // Both contexts share the same handlers, so a lock on either one pauses the timer and
            // an unlock on either one resumes it.
            _globalViewContext.ContextLocked += OnContextViewLocked;
            _globalViewContext.ContextUnlocked += OnContextViewUnlocked;

            _gameViewContext.ContextLocked += OnContextViewLocked;
            _gameViewContext.ContextUnlocked += OnContextViewUnlocked;

            StateMachine.BeginMakeRequest.Entering += OnStartReels;
            StateMachine.Stop.Entered += OnStopReels;
        }

        protected override void OnStop()
        {
            _timer.Pause();

            _globalViewContext.ContextLocked -= OnContextViewLocked;
            _globalViewContext.ContextUnlocked -= OnContextViewUnlocked;

            _gameViewContext.ContextLocked -= OnContextViewLocked;
            _gameViewContext.ContextUnlocked -= OnContextViewUnlocked;

            StateMachine.BeginMakeRequest.Entering -= OnStartReels;
            StateMachine.Stop.Entered -= OnStopReels;

            base.OnStop();
        }

        private void OnContextViewUnlocked()
        {
            _timer.Resume();
        }

        private void OnContextViewLocked()
        {
            _timer.Pause();
        }

        private void OnStartReels()
        {
            _timer.Start();

            // A fresh GUID is made for each spin and kept until OnStopReels, so the start and
            // finish events can be matched.
            _guid = Guid.NewGuid().ToString();
            // Local wall-clock time in milliseconds, counted from DateTime's year-1 origin.
            long currentTime = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
            _analytics.LogEvent(ES.SpinStartedEvent(GameId.ToString(), _guid, currentTime.ToString()));
        }

        private void OnStopReels()
        {
            // The elapsed time is read before Stop, and the cast to long drops any fraction.
            long loadTime = (long)_timer.ElapsedTime;
            _timer.Stop();

            long currentTime = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
            _analytics.LogEvent(ES.SpinFinishedEvent(GameId.ToString(), _guid, loadTime.ToString(), currentTime.ToString()));
        }
    }
}
