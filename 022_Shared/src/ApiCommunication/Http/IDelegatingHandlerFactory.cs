using System.Net.Http;

namespace ApiCommunication.Http
{
    /// <summary>Makes a handler that the app's HTTP clients pass each request through on its way out.</summary>
    public interface IDelegatingHandlerFactory
    {
        DelegatingHandler Create();
    }
}
