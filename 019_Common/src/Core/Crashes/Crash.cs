namespace Core.Crashes
{
    /// <summary>One stored crash report.</summary>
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
