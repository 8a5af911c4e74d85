namespace Core.Crashes
{
    /// <summary>
    /// What kind of exception a crash report holds; <see cref="CrashCollector"/> writes it as the report's first
    /// line ("Handled: OutOfMemoryException"), and the HockeyApp sender sends out-of-memory reports to its second app.
    /// </summary>
    public enum HandledType
    {
        Exception,
        OutOfMemoryException,
    }
}
