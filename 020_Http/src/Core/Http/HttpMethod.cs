/*
 * HTTP verbs; upper-case GET and POST are aliases with the same values.
 */
namespace Core.Http
{
    public enum HttpMethod
    {
        Get,
        Post,
        Patch,
        GET = Get,
        POST = Post,
    }
}
