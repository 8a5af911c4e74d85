/*
 * HTTP settings, plus minimal response times and a network check interval in milliseconds.
 */
using Core.Http;

namespace ApiCommunication.Http
{
    public interface IClientHttpSettings
    {
        HttpSettings CoreHttpSettings { get; }

        int[] MinimalResponseTimesInMs { get; }

        int NetworkCheckIntervalMs { get; }
    }
}
