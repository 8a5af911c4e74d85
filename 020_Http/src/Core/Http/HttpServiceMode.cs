/*
 * Chooses whether HttpThrottler limits concurrent requests or leaves them unlimited.
 */
namespace Core.Http
{
    public enum HttpServiceMode
    {
        SequencialRequests,
        ParallelRequests,
    }
}
