/*
 * Forwards game analytics to a Google Analytics wrapper and to an event-streaming service, and
 * traces each call to the log. Four session properties cache a value. On every set, each one
 * pushes that value as a custom dimension under a fixed index, so later hits carry it. Plain
 * events, screens, timings and transactions go straight to the analytics wrapper, while typed
 * events built by a factory go to event streaming. The game object is read only for its creation
 * time, which anchors the timing helper that takes no span.
 */
using EventStreaming;
using SYDENOR.Common;
using BRITEVEX.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Service;
using System;
using XLog;

namespace BRITEVEX.Shared.Analytics
{
    public class RenvatraAnalytics
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RenvatraAnalytics");
        /// <summary>
        /// These are custom dimension indices passed to SetVariable, and each property below uses
        /// exactly one of them.
        /// </summary>
        private const int LevelDimensionId = 4;
        private const int LoginTypeId = 6;
        private const int PurchaseSourceDimensionId = 7;
        private const int IsPayerDimensionId = 8;

        private readonly SlotsGame _game;
        private readonly IGoogleAnalytics _ga;
        private readonly IEventStreaming _eventStreaming;

        private LoginMode _loginModeDimension;
        private int _levelDimension;
        private bool _isPaying;
        private PurchaseSourceBase _purchaseSource;

        public RenvatraAnalytics(SlotsGame game, 
            IGoogleAnalytics googleAnalytics, 
            IEventStreaming eventStreaming,
            BRITEVEX.Shared.Analytics.EventStreaming.EventStreamingInitializer eventStreamingInitializer)
        {
            _game = game;
            _ga = googleAnalytics;
            _eventStreaming = eventStreaming;
            // Init runs here, during construction, only when an initializer is supplied. The
            // three-argument overload passes null and so skips it.
            if (eventStreamingInitializer != null)
            {
                eventStreamingInitializer.Init();
            }
        }

        public RenvatraAnalytics(SlotsGame game, IGoogleAnalytics googleAnalytics, IEventStreaming eventStreaming)
            : this(game, googleAnalytics, eventStreaming, null)
        {
        }

        public LoginMode LoginModeDimension
        {
            get { return _loginModeDimension; }
            // Stores the value and sends its ToString text as the login-type dimension. The getter
            // only returns the cached field and never reads back from analytics.
            set
            {
                _loginModeDimension = value;
                _ga.SetVariable(LoginTypeId, value.ToString());
                Log.Trace(LogCategory.Application | LogCategory.Update, "LoginModeDimension = " + value);
            }
        }

        public PurchaseSourceBase PurchaseSource
        {
            get { return _purchaseSource; }
            set
            {
                _purchaseSource = value;
                _ga.SetVariable(PurchaseSourceDimensionId, value.ToString());
                Log.Trace(LogCategory.Application | LogCategory.Update, "PurchaseSource = " + value);
            }
        }

        public int LevelDimension
        {
            get { return _levelDimension; }
            set
            {
                _levelDimension = value;
                _ga.SetVariable(LevelDimensionId, value.ToString());
                Log.Trace(LogCategory.Application | LogCategory.Update, "LevelDimension = " + value);
            }
        }

        public bool IsPaying
        {
            get { return _isPaying; }
            // A bool is sent as its ToString text, so the dimension receives "True" or "False".
            set
            {
                _isPaying = value;
                _ga.SetVariable(IsPayerDimensionId, value.ToString());
                Log.Trace(LogCategory.Application | LogCategory.Update, "IsPayerDimension = " + value);
            }
        }

        public void SendLevelUpEvent(long newLevel)
        {
            _ga.LogEvent("Level\u00ADUp", string.Format("level-{0}", newLevel));
            Log.Trace(LogCategory.Network | LogCategory.Feature, "Level = " + newLevel);
        }

        public void TrackUI(string name)
        {
            _ga.LogScreen(name);
            Log.Trace(LogCategory.Network | LogCategory.Application | LogCategory.ThirdParty, "Screen = " + name); 
        }

        public void LogEvent(string category, string name, string label)
        {
            _ga.LogEvent(category, name, label);
        }

        public void LogEvent(string category, string name, string label, int value)
        {
            _ga.LogEvent(category, name, label, value);
        }

        /// <summary>
        /// The factory runs inside the try, so an exception while building the event or while
        /// sending it is caught. The exception text is then streamed as an EsSendErrorEvent in
        /// place of the lost event.
        /// </summary>
        public void LogEvent(Func<EventBase> factory)
        {
            try
            {
                var ev = factory();
                Log.Trace(LogCategory.Network | LogCategory.Application, string.Format("Send ES event '{0}'", ev != null ? ev.GetType().FullName : "(null)"));
                _eventStreaming.SendEvent(ev);    
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Network | LogCategory.Application, string.Format("Send ES event failed."), ex);
                _eventStreaming.SendEvent(new EsSendErrorEvent(ex.ToString()));
            }
        }

        /// <summary>
        /// Measures elapsed local time since the game was created. For example, a game created at
        /// 10:00:00 and this call at 10:00:05 give a five-second timing under the "Timing"
        /// category.
        /// </summary>
        public void LogTiming(string eventName)
        {
            var span = DateTime.Now - _game.GameCreateTime;
            _ga.LogTiming(span, "Timing", eventName, null);
            Log.Trace(LogCategory.Network | LogCategory.Application,
                string.Format("Timing {0} = {1}", eventName, span));
        }

        /// <summary>
        /// Reports the same way as the overload above, but takes a span the caller already
        /// measured, so the game creation time plays no part.
        /// </summary>
        public void LogTiming(TimeSpan span, string eventName)
        {
            _ga.LogTiming(span, "Timing", eventName, null);
            Log.Trace(LogCategory.Network | LogCategory.Application,
                string.Format("Timing {0} = {1}", eventName, span));
        }

        public void SendTransaction(IPayment payment, string productType, double cost)
        {
            _ga.SendTransaction(payment, productType, cost);
        }
    }
}
