/*
 * Holds the app-wide lifecycle and incoming-data event streams as Reactive subjects that platform
 * code pushes values into. Each subject except AppClosing also gets a replay observable, created
 * in the constructor through the base class's CreateConnectedReplay. Those replay streams
 * therefore exist before any event is published.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Subjects;
using Evtero;

namespace BRITEVEX.Shared
{
    public class RootEventAggregator : EventAggregatorBase
    {
        /// <summary>
        /// A plain Subject only delivers values pushed after a subscriber joins; the matching
        /// replay fields are meant for subscribers that may attach later.
        /// </summary>
        public readonly ISubject<Unit> Launched = new Subject<Unit>();
        public readonly ISubject<Unit> Paused = new Subject<Unit>();
        public readonly ISubject<Unit> Resumed = new Subject<Unit>();
        public readonly ISubject<Unit> AppPaused = new Subject<Unit>();
        public readonly ISubject<Unit> AppResumed = new Subject<Unit>();
        public readonly ISubject<Unit> AppClosing = new Subject<Unit>();
        /// <summary>
        /// Deeplink and received-data values arrive as string key/value dictionaries.
        /// </summary>
        public readonly ISubject<Dictionary<string, string>> LaunchedFromDeeplink = new Subject<Dictionary<string, string>>();
        public readonly ISubject<Dictionary<string, string>> DataReceived = new Subject<Dictionary<string, string>>();

        public readonly IObservable<Unit> LaunchedReplay;
        public readonly IObservable<Unit> PausedReplay;
        public readonly IObservable<Unit> ResumedReplay;
        public readonly IObservable<Unit> AppPausedReplay;
        public readonly IObservable<Unit> AppResumedReplay;
        public readonly IObservable<Dictionary<string, string>> LaunchedFromDeeplinkReplay;
        public readonly IObservable<Dictionary<string, string>> DataReceivedReplay;

        /// <summary>
        /// Every replay is created here at construction time, so it is connected before any value
        /// can be pushed into its subject.
        /// </summary>
        public RootEventAggregator()
        {
            LaunchedReplay = CreateConnectedReplay(Launched);
            PausedReplay = CreateConnectedReplay(Paused);
            ResumedReplay = CreateConnectedReplay(Resumed);
            AppPausedReplay = CreateConnectedReplay(AppPaused);
            AppResumedReplay = CreateConnectedReplay(AppResumed);
            LaunchedFromDeeplinkReplay = CreateConnectedReplay(LaunchedFromDeeplink);
            DataReceivedReplay = CreateConnectedReplay(DataReceived);
        }

        /// <summary>
        /// Calls to this method are compiled in only when the DEV_BUILD symbol is defined.
        /// </summary>
        [Conditional("DEV_BUILD")]
        void SetupLogging()
        {
            Launched.Subscribe((_) => { });
            Paused.Subscribe((_) => { });
            Resumed.Subscribe((_) => { });
            AppPaused.Subscribe((_) => { });
            AppResumed.Subscribe((_) => { });
            AppClosing.Subscribe((_) => { });
            LaunchedFromDeeplink.Subscribe((_) => { });
            DataReceived.Subscribe((_) => { });
        }
    }
}
