namespace BRITEVEX.Shared.Analytics.EventStreaming
{
    public enum EventStreaminLogLevel
    {
        Emergency = 0,  // system is unusable
        Alert = 1,       // action must be taken immediately
        Critical = 2,    // critical conditions
        Error = 3,       // error conditions
        Warning = 4,     // warning conditions
        Notice = 5,      // normal, but significant, condition
        Info = 6,        // informational message
        Debug = 7,       // debug-level message
    }
}
