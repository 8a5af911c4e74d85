/*
 * Error report with message, stack, catcher and level, each converted with ToString and left null
 * when its argument is null.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class ErrorEvent : EventBase
    {
        public string message;
        public string stack;
        public string caught_by;
        public string level;

        public ErrorEvent(object message, object stack, object caughtBy, object level) : base("ERROR")
        {
            this.message = message != null ? message.ToString() : null;
            this.stack = stack != null ? stack.ToString() : null;
            this.caught_by = caughtBy != null ? caughtBy.ToString() : null;
            // EventStreamingTarget passes an int here, so level holds its decimal string, for
            // example "3".
            this.level = level != null ? level.ToString() : null;
        }
    }
}
