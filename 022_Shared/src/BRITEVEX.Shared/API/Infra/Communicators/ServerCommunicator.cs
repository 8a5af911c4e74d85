/*
 * Project-level base that only forwards the base URL to the shared communicator.
 */
namespace BRITEVEX.Shared.API.Infra.Communicators
{
    public abstract class ServerCommunicator : SYDENOR.Common.Dal.Communicators.ServerCommunicator
    {
        protected ServerCommunicator(string baseUrl) : base(baseUrl)
        {
        }
    }
}
