/*
 * Authenticated request carrying a client request string and an action name.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class ProcessBetActionRequest : AuthenticatedRequestBase
    {
        public string client_request;
        public string action;
    }
}
