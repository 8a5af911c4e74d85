/*
 * Error with code 0 that carries the request URI passed in by the caller.
 */
namespace BRITEVEX.Shared.API.Infra
{
    public class UserIsNotRegisteredException : ApiResponseException
    {
        public UserIsNotRegisteredException(string uri) : base("The device has no registered user", 0L, uri)
        {
        }
    }
}
