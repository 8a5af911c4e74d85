/*
 * Wraps the server calls for the Ace mini game: reading the list of games, reading one game's
 * preview and playing one game. Each public method builds an RpcAddress, gets a request factory
 * from GetCommonRequestConfig and hands both to the shared IRequestConveyor, returning its task
 * without awaiting it. The factory is a lambda that reads the session's user id and session id
 * only when the conveyor invokes it.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Session;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.API
{
	public class AceMiniGameApi : IAceMiniGameApi
	{
		/// <summary>
		/// Built once for all instances, because the list call has a fixed path; the per-game calls
		/// build their own address because the game id is part of the path.
		/// </summary>
		private static readonly RpcAddress AceMiniGamesInfoShownRpc = new RpcAddress(ServerCommunicator.MiniGame, "client/game/ace");
		private readonly IGameSession _gameSession;
		private readonly IRequestConveyor _requestConveyor;

		public AceMiniGameApi(IGameSession gameSession, IRequestConveyor requestConveyor)
		{
			_gameSession = gameSession;
			_requestConveyor = requestConveyor;
		}

		public Task<AceMiniGameListDto> GetAceMiniGamesInfo()
		{
			 Func<object> commandonRequest = GetCommonRequestConfig();

			 return _requestConveyor.MakeRequest<AceMiniGameListDto>(AceMiniGamesInfoShownRpc, commandonRequest, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
		}

		public Task<AceMiniGamePreviewDto> GetAceGamePreviewDto(String gameId)
		{
			// The game id is appended as-is, so a null id gives a path ending in
			// "client/game/ace/".
			RpcAddress rpc = new RpcAddress(ServerCommunicator.MiniGame, "client/game/ace/" + gameId, RequestPlacement.InUrl);
	
			Func<object> commonRequst = GetCommonRequestConfig();
			Task<AceMiniGamePreviewDto> dto = _requestConveyor.MakeRequest<AceMiniGamePreviewDto>(rpc, commonRequst, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
			return dto;
		}

		public Task<AceMiniGamePlayDto> PlayAceGame(String gameId)
		{

			// Same path as the preview call; this one is told to put its fields in the body and to
			// use POST, which is what tells the two calls apart.
			RpcAddress rpc = new RpcAddress(ServerCommunicator.MiniGame, "client/game/ace/" + gameId, RequestPlacement.InBody, HttpMethod.Post);

			Func<object> commonRequst = GetCommonRequestConfig();
			Task<AceMiniGamePlayDto> dto = _requestConveyor.MakeRequest<AceMiniGamePlayDto>(rpc, commonRequst, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
			return dto;
		}

		/*∆----------------------------------------------------------------------∆
		  |                                                                      |
		  |                              PRIVATE                                 |
		  |                                                                      |
		  ∆----------------------------------------------------------------------∆*/

		private Func<object> GetCommonRequestConfig()
		{
			// The lambda captures this instance rather than the ids, so a session change before
			// the conveyor runs it is reflected in the request.
			Func<object> commandonRequestConfig = () =>
				new UniformRequest()
					.WithUserIdUnderscore(_gameSession.UserId)
					.WithSessionIdUnderscore(_gameSession.SessionId)
					.Fields;
			return commandonRequestConfig;
		}
	}
}
