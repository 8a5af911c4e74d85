/*
 * Records loading milestones in two process-wide maps keyed by tag. One map holds single
 * timestamps set through TrackTimeStamp. The other holds periods measured by a tracker that starts
 * timing on construction and stops on Dispose. Wrapping a phase in a using block on
 * TrackTimePeriod(tag) stores its start in Unix milliseconds, then on disposal stores the elapsed
 * stopwatch time and raises OnTimePeriod with the period and its tag. The public static strings
 * are the tag names for the startup phases.
 */
using System;
using System.Diagnostics;
using Core.Utils;
using Evtero.Ext;

namespace BRITEVEX.Arena.Bootstrap {
    public class LoadingTimeTracker : IDisposable {
        private static readonly ConcurrentDictionary<string, long> TimeStampResults =
            new ConcurrentDictionary<string, long>();

        private static readonly ConcurrentDictionary<string, TimePeriod> TimePeriodResults =
            new ConcurrentDictionary<string, TimePeriod>();

        public static string TasksGraphBuilderLoadController = "TasksGraphBuilder.LoadController";
        public static string TasksGraphBuilderArenaLoadingController = "TasksGraphBuilder.ArenaLoadingController";
        public static string RenvatraGameOnInitilize = "RenvatraGame.onInitilize";
        public static string InitializeControllerOnStart = "InitializeController.OnStart";
        public static string RootControllerOpenLogin = "RootController.openLogin";
        public static string RootControllerOnLoginCompleted = "RootController.onLoginCompleted";
        public static string AuthenticatedRootControllerOnStart = "AuthenticatedRootController.OnStart";
        public static string SlotCompositeRootControllerRunFlow = "SlotCompositeRootController.RunFlow";
        public static string LoadControllerOnStart = "LoadControllerOnStart";
        public static string FaceliftArenaControllerOnInitialize = "FaceliftArenaController.OnInitialize";
        public static string FaceliftArenaControllerOnStart = "FaceliftArenaController.onStart";
        public static string LoginControllerOnStart = "LoginController.onStart";
        public static string LoginControllerShowLoginScreen = "LoginController.showLoginScreen";
        public static string LoginServiceMakeLoginRequest = "LoginService.makeLoginRequest";

        public static string RenvatraClientStart = "RenvatraClientStart";
        public static string RenvatraClientReady = "RenvatraClientReady";

        public static string BootstrapperRegistration = "BootstrapperRegistration";
        public static string ModulesRegistration = "ModulesRegistration";

        private readonly string _tag;
        private readonly Stopwatch _stopwatch;

        public LoadingTimeTracker(string tag) {
            this._tag = tag;

            // Replaces any earlier period under the same tag; the start is wall-clock Unix
            // milliseconds, while the duration comes from the stopwatch.
            TimePeriodResults[this._tag] = new TimePeriod();
            TimePeriodResults[this._tag].StartTimeStamp = DateTime.UtcNow.ToUnixTimeTotalMilliseconds();
            this._stopwatch = new Stopwatch();
            this._stopwatch.Start();
        }

        public void Dispose() {
            _stopwatch.Stop();
            // Looks the period up by tag again, so if another tracker with the same tag was
            // constructed in the meantime, this duration lands on that newer entry.
            TimePeriodResults[this._tag].DurationMs = this._stopwatch.ElapsedMilliseconds;
            // Raised only when subscribers are attached; handlers receive the same TimePeriod
            // instance that is stored in the map.
            OnTimePeriod?.Invoke(TimePeriodResults[this._tag], this._tag);
        }

        public static event Action<TimePeriod, string> OnTimePeriod;

        public static LoadingTimeTracker TrackTimePeriod(string tag) {
            return new LoadingTimeTracker(tag);
        }

        public static void TrackTimeStamp(string tag) {
            TimeStampResults[tag] = DateTime.UtcNow.ToUnixTimeTotalMilliseconds();
        }

        /// <summary>
        /// Returns -1 for a tag that was never stamped, otherwise the Unix milliseconds of its
        /// latest stamp.
        /// </summary>
        public static long GetTrackTimeStampResult(string tag) {
            if (!TimeStampResults.ContainsKey(tag)) {
                return -1;
            }

            return TimeStampResults[tag];
        }

        /// <summary>
        /// An unknown tag gets a fresh empty period (start -1, duration 0) rather than null; a
        /// known tag returns the stored instance, whose duration stays 0 until its tracker is
        /// disposed.
        /// </summary>
        public static TimePeriod GetTrackTimePeriodResult(string tag) {
            if (!TimePeriodResults.ContainsKey(tag)) {
                return TimePeriod.CreateEmpty();
            }

            return TimePeriodResults[tag];
        }
    }

    public class TimePeriod {
        public long StartTimeStamp;
        public long DurationMs;

        /// <summary>
        /// Joins start and duration with a bar; for example, 1000 and 250 give "1000|250".
        /// </summary>
        public string ToString() {
            return string.Format("{0}|{1}", StartTimeStamp, DurationMs);
        }

        public static TimePeriod CreateEmpty() {
            return new TimePeriod {StartTimeStamp = -1, DurationMs = 0};
        }
    }
}
