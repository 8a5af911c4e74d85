/*
 * Request helpers for LobbyRawApi. GetUri appends the method name straight onto RemoteServiceUri
 * with no separator, so any slash must come from the base or the method name. CreateJsonRequest
 * makes non-POST requests unless asked otherwise.
 */
namespace BRITEVEX.Shared.API
{
    using BRITEVEX.Shared.API.Infra;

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
