/*
 * Factory producing an HttpMessageHandler for HTTP clients.
 */
using System.Net.Http;

namespace ApiCommunication.Http
{
    public interface IHttpMessageHandlerFactory
    {
        HttpMessageHandler Create();
    }
}
