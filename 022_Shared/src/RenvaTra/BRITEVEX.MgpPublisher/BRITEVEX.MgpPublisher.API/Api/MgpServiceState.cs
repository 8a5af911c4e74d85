/*
 * Connection states; Disconnected is 0, the default.
 */
namespace BRITEVEX.Mgp.Api.Service
{
    public enum MgpServiceState
    {
        Disconnected,
        Connecting,
        Connected,
        ConnectAttemptFailed,
        Disconnecting
    }
}
