namespace Core.Http
{
    /// <summary>Takes no header from the servers' answers.</summary>
    public class EmptyHttpResponseHeadersProvider : IHttpResponseHeadersProvider
    {
    }
}
