namespace BRITEVEX.Shared.API.Model
{
    /// <summary>
    /// Basic class for API requests where request MUST be authenticated by params (user and session).
    /// </summary>
    public abstract class AuthenticatedRequestBase : RequestBase
    {
        public string user_id;
        public string session_id;
        protected AuthenticatedRequestBase() { }
    }
}
