namespace Core.Http
{
    public enum HttpServiceMode
    {
        /// <summary>At most the throttler's limit of requests at a time, the others wait their turn in order.</summary>
        SequencialRequests,
        /// <summary>No limit.</summary>
        ParallelRequests,
    }
}
