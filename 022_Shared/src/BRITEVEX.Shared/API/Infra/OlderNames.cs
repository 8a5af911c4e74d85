global using RpcAddress = ApiCommunication.Network.RpcAddress;
global using ApiRequestManager = ApiCommunication.API.ApiRequestManager;
global using ApiResponseException = ApiCommunication.Exceptions.ApiResponseException;
global using Communicators = BRITEVEX.Shared.API.Infra.Communicators;
global using BadResponseException = ApiCommunication.Exceptions.BadResponseException;
