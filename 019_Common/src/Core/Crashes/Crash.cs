/*
 * Immutable record of a stored crash: its description line and the stack trace text that follows
 * it.
 */
namespace Core.Crashes
{
    public class Crash
    {
        public Crash(string description, string stackTrace)
        {
            Description = description;
            StackTrace = stackTrace;
        }

        public string Description { get; }

        public string StackTrace { get; }
    }
}
