namespace BRITEVEX.Shared.API.Infra
{
    // The server's error -16: the server is under maintenance.
    public class ServerUnderMaintenanceException : ApiResponseException
    {
        public ServerUnderMaintenanceException() : base("The server is under maintenance", -16L, null)
        {
        }
    }
}
