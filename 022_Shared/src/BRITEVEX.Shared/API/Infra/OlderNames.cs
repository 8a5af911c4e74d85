// The older generation of the API client (BRITEVEX.Shared.API.Infra: ApiBase and its APIs) names the request
// address, its sender, its error and the communicators' namespace as the newer one (ApiCommunication) builds them:
// one class each, under the newer name.
global using RpcAddress = ApiCommunication.Network.RpcAddress;
global using ApiRequestManager = ApiCommunication.API.ApiRequestManager;
global using ApiResponseException = ApiCommunication.Exceptions.ApiResponseException;
global using Communicators = BRITEVEX.Shared.API.Infra.Communicators;
global using BadResponseException = ApiCommunication.Exceptions.BadResponseException;
