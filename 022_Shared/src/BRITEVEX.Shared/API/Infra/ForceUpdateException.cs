namespace BRITEVEX.Shared.API.Infra
{
    // The server's error -702: this version of the app is no longer served.
    public class ForceUpdateException : ApiResponseException
    {
        public ForceUpdateException() : base("The server requires a newer version of the app", -702L, null)
        {
        }
    }
}
