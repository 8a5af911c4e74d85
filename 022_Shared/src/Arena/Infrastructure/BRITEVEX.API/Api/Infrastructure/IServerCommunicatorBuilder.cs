/*
 * Builds a server communicator from a config URL key, with the communicator kind set to
 * ServerCommunicatorType.Common when omitted.
 */
using ApiCommunication.API.Infra.Communicators;

namespace BRITEVEX.Contracts.Api
{
    public interface IServerCommunicatorBuilder
    {
        IServerCommunicator Build(string configUrlKey, ServerCommunicatorType type = ServerCommunicatorType.Common);
    }
}
