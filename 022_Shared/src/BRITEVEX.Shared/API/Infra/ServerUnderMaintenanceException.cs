/*
 * Error with code -16, thrown by JsonApiResponse and tracked by LobbyApi's maintenance flag.
 */
namespace BRITEVEX.Shared.API.Infra
{
    public class ServerUnderMaintenanceException : ApiResponseException
    {
        public ServerUnderMaintenanceException() : base("The server is under maintenance", -16L, null)
        {
        }
    }
}
