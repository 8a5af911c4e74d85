using System.Net.Http;

namespace ApiCommunication.Http
{
    /// <summary>Makes the innermost handler of the app's HTTP clients (the one that does the network call).</summary>
    public interface IHttpMessageHandlerFactory
    {
        HttpMessageHandler Create();
    }
}
