/*
 * Memberless interface implemented by EmptyHttpResponseHeadersProvider.
 */
namespace Core.Http
{
    public interface IHttpResponseHeadersProvider
    {
    }
}
