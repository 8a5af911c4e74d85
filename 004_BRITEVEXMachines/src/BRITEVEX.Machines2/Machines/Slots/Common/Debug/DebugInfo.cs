/*
 * Times each spin on the debug display, from the moment reel 0 starts until the reel engine
 * reports that all slots have stopped. It shows the latest duration and a running average. The
 * debug line is created once in OnInitialize, added in OnStart and removed in OnStop.
 * Subscriptions are virtual, so the multi-engine subclass can listen to the first engine of a
 * DefaultMultiEngineReelEngineComponent instead of GameEnvironment.ReelEngine.
 */
using System.Diagnostics;
using SYDENOR.Common.DebugInfo;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using Evtero;
namespace BRITEVEX.Machines.Slots.Games.Common.Debug
{
    public class SpinDurationMeasureComponent : SlotComponentBase
    {
        protected readonly IDebugDisplay _debugDisplay;
        Stopwatch _stopwatch;
        protected DebugLine _line;
        /// <summary>
        /// Created in OnInitialize; the line's callback returns this same instance, and
        /// ReelEngineOnSlotsStopped changes its Text after each spin.
        /// </summary>
        LineWithColor _lineWithColor;

        int _spinsCount;
        /// <summary>
        /// Sum of all measured spins in milliseconds, kept as long so that long sessions do not
        /// overflow an int.
        /// </summary>
        long _totalSpinDurationTime;

        public SpinDurationMeasureComponent(IDebugDisplay debugDisplay)
        {
            _debugDisplay = debugDisplay;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _stopwatch = new Stopwatch();
            _lineWithColor = new LineWithColor("Spin duration time: have not measured yet", Color.Green);
            _line = new CustomDebugLine(18, (gameTime, colors) => _lineWithColor, 1);
        }

        protected override void OnStart()
        {
            base.OnStart();

            _debugDisplay.AddLine(_line);

            AddSubscriptions();
        }

        protected override void OnStop()
        {
            RemoveSubscriptions();

            _debugDisplay.RemoveLine(_line);

            base.OnStop();
        }

        protected virtual void AddSubscriptions()
        {
            GameEnvironment.ReelEngine.ReelStarting += ReelEngineOnReelStarting;
            GameEnvironment.ReelEngine.SlotsStoped += ReelEngineOnSlotsStopped;
        }

        protected virtual void RemoveSubscriptions()
        {
            GameEnvironment.ReelEngine.ReelStarting -= ReelEngineOnReelStarting;
            GameEnvironment.ReelEngine.SlotsStoped -= ReelEngineOnSlotsStopped;
        }

        /// <summary>
        /// Only reel 0 restarts the clock, so the time counts from the first reel starting and
        /// ignores the other reels' start events.
        /// </summary>
        protected void ReelEngineOnReelStarting(int i)
        {
            if (i == 0)
            {
                _stopwatch.Reset();
                _stopwatch.Start();
            }
        }

        protected void ReelEngineOnSlotsStopped()
        {
            // The count goes up before the division, so the divisor is at least 1. For example,
            // spins of 1200 ms and 1001 ms give a total of 2201 and an average of 1100, because
            // the division is integer division.
            _spinsCount++;
            _stopwatch.Stop();
            _totalSpinDurationTime += _stopwatch.ElapsedMilliseconds;
            long averageSpinTime = _totalSpinDurationTime / _spinsCount;
            _lineWithColor.Text = $"Spin duration time: Current : {_stopwatch.ElapsedMilliseconds.ToString()}ms, Average : {averageSpinTime.ToString()}ms";
        }
    }


    public class MultiReelSpinDurationMeasureComponent: SpinDurationMeasureComponent
    {
        protected readonly DefaultMultiEngineReelEngineComponent ReelEngineComponent;

        public MultiReelSpinDurationMeasureComponent(IDebugDisplay debugDisplay,
            DefaultMultiEngineReelEngineComponent reelEngineComponent) : base(debugDisplay)
        {
            ReelEngineComponent = reelEngineComponent;
        } 
        
        protected override void AddSubscriptions()
        {
            // Timing follows only the engine at index 0; start and stop events from the other
            // engines are not measured.
            ReelEngineComponent.ReelEngines[0].ReelStarting += ReelEngineOnReelStarting;
            ReelEngineComponent.ReelEngines[0].SlotsStoped += ReelEngineOnSlotsStopped;
        }

        protected override void RemoveSubscriptions()
        {
            ReelEngineComponent.ReelEngines[0].ReelStarting -= ReelEngineOnReelStarting;
            ReelEngineComponent.ReelEngines[0].SlotsStoped -= ReelEngineOnSlotsStopped;
        }
    }
}
