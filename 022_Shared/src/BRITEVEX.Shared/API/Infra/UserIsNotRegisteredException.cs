namespace BRITEVEX.Shared.API.Infra
{
    // A guest login for a device that has no registered user yet (the caller registers it, then logs in again).
    public class UserIsNotRegisteredException : ApiResponseException
    {
        public UserIsNotRegisteredException(string uri) : base("The device has no registered user", 0L, uri)
        {
        }
    }
}
