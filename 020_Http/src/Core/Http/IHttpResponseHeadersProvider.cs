namespace Core.Http
{
    /// <summary>Headers the client takes from the servers' answers. HttpModule registers the empty one; no file of
    /// the first commit reads any, so it declares no member.</summary>
    public interface IHttpResponseHeadersProvider
    {
    }
}
