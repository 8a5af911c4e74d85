/*
 * Memberless implementation of the memberless IHttpResponseHeadersProvider interface.
 */
namespace Core.Http
{
    public class EmptyHttpResponseHeadersProvider : IHttpResponseHeadersProvider
    {
    }
}
