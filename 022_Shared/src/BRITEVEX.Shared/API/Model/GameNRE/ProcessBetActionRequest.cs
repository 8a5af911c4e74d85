namespace BRITEVEX.Shared.API.Model.GameNRE
{
    // The form sent to the NRE game server's plugin routes: the request object as JSON and the action it asks.
    public class ProcessBetActionRequest : AuthenticatedRequestBase
    {
        public string client_request;
        public string action;
    }
}
