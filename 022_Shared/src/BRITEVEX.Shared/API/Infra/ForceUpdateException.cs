/*
 * Error with code -702, thrown by JsonApiResponse when a reply carries that code.
 */
namespace BRITEVEX.Shared.API.Infra
{
    public class ForceUpdateException : ApiResponseException
    {
        public ForceUpdateException() : base("The server requires a newer version of the app", -702L, null)
        {
        }
    }
}
