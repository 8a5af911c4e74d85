namespace BRITEVEX.Shared.API.Infra.Communicators
{
    // The older generation's name of SYDENOR.Common.Dal.Communicators.ServerCommunicator: Main, Infrastructure,
    // Coupon and the other communicators it names are that class's.
    public abstract class ServerCommunicator : SYDENOR.Common.Dal.Communicators.ServerCommunicator
    {
        protected ServerCommunicator(string baseUrl) : base(baseUrl)
        {
        }
    }
}
