/*
 * Creates the exception reporter once the crash handler setup passed in by the caller has run. It
 * then subscribes the current crash collector to that reporter and gives the collector a callback
 * that classifies the calling thread. Initialize must run before ExceptionReporter.Value is first
 * read.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using System;
    using Core.Crashes;
    using Evtero.Src.Utils;
    using XLog;

    public class CrashHandlerInitializer
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CrashHandlerInitializer));
        private IExceptionReporter _exceptionReporter;
        /// <summary>
        /// The factory reads the field on the first Value access, and Lazy keeps that result, so a
        /// read before Initialize yields null for good.
        /// </summary>
        public Lazy<IExceptionReporter> ExceptionReporter;

        public CrashHandlerInitializer()
        {
            ExceptionReporter = new Lazy<IExceptionReporter>(() => _exceptionReporter);
        }

        public void Initialize(Action crashHandlerInitializer)
        {
            crashHandlerInitializer();
            _exceptionReporter = new ExceptionReporter();
            Log.Info("Subscribing on exception reporter event by crash collector with type: " + CrashCollector.Current?.GetType());
            Log.Info("Subscribed");
            CrashCollector.Current?.SubscribeOnReporter(_exceptionReporter);
            CrashCollector.Current?.SetHandledThreadTypeReader(GetHandledThreadType);
        }

        /// <summary>
        /// Main and Unity are flags, but the thread type is compared against each of them, so the
        /// result is Main, Unity, or None for any other thread.
        /// </summary>
        private static HandledThreadType GetHandledThreadType()
        {
            var isMainThread = Guard.GetThreadType() == Guard.ThreadType.MainThread;
            var isUnityThread = Guard.GetThreadType() == Guard.ThreadType.UnityThread;
            HandledThreadType threadType = HandledThreadType.None;
            if (isMainThread)
            {
                threadType |= HandledThreadType.Main;
            }

            if (isUnityThread)
            {
                threadType |= HandledThreadType.Unity;
            }

            return threadType;
        }
    }
}
