/*
 * Distinguishes out-of-memory failures from other exceptions in crash reports.
 */
namespace Core.Crashes
{
    public enum HandledType
    {
        Exception,
        OutOfMemoryException,
    }
}
