/*
 * Gathers the machine's shared events in one object: Rx subjects for bottom panel, cheat area,
 * spin, double, autospin, coin and balance signals, and EventSource fields for orientation, bonus,
 * spin response, slot readiness and level-up notices. Publishers push values into these members
 * and subscribers listen on the same instances, so every part holding one aggregator sees the same
 * streams. Only the viewport offset also gets a replayed view, built in the constructor.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Evtero;
using BRITEVEX.Machines.Slots.Components.Autospins;

namespace BRITEVEX.Machines
{
    public class MachinesEventAggregator
    {
        public readonly ISubject<Unit> ShowBottomPanel = new Subject<Unit>();
        public readonly ISubject<Unit> HideBottomPanel = new Subject<Unit>();
        public readonly ISubject<Unit> EnableBottomPanel = new Subject<Unit>();
        public readonly ISubject<Unit> DisableBottomPanel = new Subject<Unit>();
        public readonly ISubject<Unit> EnableChaetArea = new Subject<Unit>();
        public readonly ISubject<Unit> DisableCheatArea = new Subject<Unit>();

        public readonly ISubject<Unit> Spin = new Subject<Unit>();
        public readonly ISubject<Unit> Stop = new Subject<Unit>();
        public readonly ISubject<Unit> Double = new Subject<Unit>();
        public readonly ISubject<AutoSpinValue> BeginAutoSpin = new Subject<AutoSpinValue>();
        public readonly ISubject<Unit> EndAutoSpin = new Subject<Unit>();
        public readonly ISubject<int>  UpdateAutoSpinCounter = new Subject<int>();
        public readonly ISubject<Unit> OutOfCoins = new Subject<Unit>();
        public readonly ISubject<Unit> BalanceToLow = new Subject<Unit>();
        /// <summary>
        /// Returns the same subject instance as BalanceToLow, so publishing through either name
        /// reaches subscribers of both.
        /// </summary>
        public ISubject<Unit> BalanceTooLow => BalanceToLow;
        public readonly ISubject<float> ViewPortOffset = new Subject<float>();
        /// <summary>
        /// Gives each new subscriber every offset published to ViewPortOffset since construction.
        /// </summary>
        public readonly IObservable<float> ViewPortOffsetReplay;

        public readonly ISubject<Unit> ClickBottomPanelButton = new Subject<Unit>();
        public readonly ISubject<Unit> EnteringIdle = new Subject<Unit>();

        public readonly Core.Events.EventSource<SYDENOR.Common.Screen.GameOrientation> OrientationChanged =
            new Core.Events.EventSource<SYDENOR.Common.Screen.GameOrientation>();

        public readonly Core.Events.EventSource<bool> BonusStart = new Core.Events.EventSource<bool>();
        public readonly Core.Events.EventSource BonusEnded = new Core.Events.EventSource();

        public readonly Core.Events.EventSource<BRITEVEX.Machines.Networking.Model.SpinResponseEx> SpinResponse =
            new Core.Events.EventSource<BRITEVEX.Machines.Networking.Model.SpinResponseEx>();

        public readonly Core.Events.EventSource SlotReady = new Core.Events.EventSource();

        public readonly Core.Events.EventSource LevelUpShown = new Core.Events.EventSource();

        public MachinesEventAggregator()
        {
            ViewPortOffsetReplay = CreateConnectedReplay(ViewPortOffset);
        }

        static IObservable<T> CreateConnectedReplay<T>(IObservable<T> subject)
        {
            // Replay with no buffer size keeps all values, and connecting at once starts recording
            // before anyone subscribes, so late subscribers still get earlier offsets.
            var connectable = subject.Replay();

            connectable.Connect();

            return connectable;
        }
    }
}
