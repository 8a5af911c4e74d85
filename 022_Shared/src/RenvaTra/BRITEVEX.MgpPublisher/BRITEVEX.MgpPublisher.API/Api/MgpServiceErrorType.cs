namespace BRITEVEX.Mgp.Api.Service
{
    /// <summary>
    /// Supports only most errors occurred in MGP protocol
    /// and doesn't change game state in surface.
    /// Other errors will be marked, parsed and returned as unknown. 
    /// </summary>
    public enum MgpServiceErrorType
    {
        ConnectionInitFailed,

        ConnectionLost,

        ConvertMessageError,

        LoginError,

        Logout,

        RoomJoinBadData,

        RoomJoinError,

        RoomRemove,

        SocketError
    }
}
