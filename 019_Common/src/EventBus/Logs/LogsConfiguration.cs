/*
 * Stores a level mask per topic and answers whether a level is enabled; a topic never configured
 * allows every level.
 */
using System.Collections.Generic;

namespace EventBus.Logs
{
    public class LogsConfiguration
    {
        private readonly Dictionary<string, LogLevel> _topics = new Dictionary<string, LogLevel>();

        public void SetForTopic(string topic, LogLevel levels)
        {
            _topics[topic] = levels;
        }

        public bool IsEnabled(string topic, LogLevel level)
        {
            LogLevel levels;
            // Example: a topic set to WarnErrFatal (8|16|32 = 56) asked about Debug (2) gives 56 &
            // 2 = 0, so it is disabled.
            return !_topics.TryGetValue(topic, out levels) || (levels & level) != 0;
        }
    }
}
