using Core.Http;

namespace ApiCommunication.Http
{
    /// <summary>The client's HTTP settings: the core ones and the client API's network checks and minimal waits.</summary>
    public interface IClientHttpSettings
    {
        HttpSettings CoreHttpSettings { get; }

        int[] MinimalResponseTimesInMs { get; }

        int NetworkCheckIntervalMs { get; }
    }
}
