/*
 * Factory producing a DelegatingHandler for an HTTP handler pipeline.
 */
using System.Net.Http;

namespace ApiCommunication.Http
{
    public interface IDelegatingHandlerFactory
    {
        DelegatingHandler Create();
    }
}
