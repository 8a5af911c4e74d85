namespace BRITEVEX.Shared.API
{
    using BRITEVEX.Shared.API.Infra;

    // The newer lobby server's calls as LobbyApi makes them: the server's address, a method's address under it,
    // and a request to it (sent by ApiRequestManager.SendRequest).
    public partial class LobbyRawApi
    {
        protected string RemoteServiceUri => this.ApiRequestManager.RemoteServiceUri;

        protected string GetUri(string method)
        {
            return this.RemoteServiceUri + method;
        }

        protected JsonApiRequest CreateJsonRequest(string uri, bool isPost = false)
        {
            return new JsonApiRequest(uri, isPost);
        }
    }
}
