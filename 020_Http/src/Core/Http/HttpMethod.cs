namespace Core.Http
{
    public enum HttpMethod
    {
        Get,
        Post,
        GET = Get,
        POST = Post,
    }
}
