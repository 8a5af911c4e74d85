/*
 * Persists the last downloaded config text and its UTC time in ticks, and reports whether that
 * copy is still fresh. The update interval is parsed once from text. A zero interval disables both
 * freshness and existence, so the saved copy is never used.
 */
using System;
using System.Globalization;
using EventStreaming;

namespace BRITEVEX.Analytics.Configuration
{
	public class EventConfigMemento
	{
		private readonly EventConfigMementoParameters _parameters;
		private readonly TimeSpan _configUpdateInterval;

		public EventConfigMemento(EventConfigMementoParameters parameters)
		{
			_parameters = parameters;
			// Format is days, hours, minutes: "1:06:30" gives 1 day 6 h 30 min. Unparsable text
			// gives zero.
			if (!TimeSpan.TryParseExact(parameters.Interval, "d\\:hh\\:mm", null, TimeSpanStyles.None, out _configUpdateInterval))
				_configUpdateInterval = TimeSpan.Zero;
		}

		public EventsConfig GetConfig()
		{
            if (!IsConfigExists())
                return null;

			return new EventStreamingConfigParser().Parse((string)_parameters.Config);
		}

		public void SetConfig(string config)
		{
			_parameters.Config.Value = config;
			_parameters.LastConfigUpdate.Value = DateTime.UtcNow.Ticks;
		}

		public bool IsValid()
		{
            // With a 1-hour interval, a copy saved 59 minutes ago is valid and one saved 61
            // minutes ago is not.
            return DateTime.UtcNow.Ticks - _parameters.LastConfigUpdate.GetValueOrDefault(0L) < _configUpdateInterval.Ticks;
		}

        public bool IsConfigExists()
        {
            return _parameters.Config.HasValue &&
            !string.IsNullOrEmpty(_parameters.Config.Value) &&
            _configUpdateInterval > TimeSpan.Zero;

        }
	}
}
