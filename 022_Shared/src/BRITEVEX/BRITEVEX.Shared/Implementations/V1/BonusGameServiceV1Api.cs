/*
 * Calls the V1 bonus game endpoints under "client/game" on the fixed ServerCommunicator.BonusGame
 * communicator through the shared request conveyor. Each call builds a path address and passes a
 * request-config factory. When invoked, that factory builds UniformRequest fields from the
 * session's current user and session ids. Each method's retry flag goes straight into
 * RequestExecutionParams.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.API.Infra.Parsing;
using ApiCommunication.Network;
using BonusGame.Api.Model.Dto;
using BonusGame.Api.Model.Dto.V1;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using SYDENOR.Common.Dto;
using BRITEVEX.Contracts.Session;


namespace BonusGame.Api.Service.V1
{
	public class BonusGameServiceV1Api : IBonusGameServiceV1Api, IBonusGameServiceInfoApi
	{
		private const string BonusGameEndPoint = "client/game";
		private readonly IGameSession _gameSession;
		private readonly IRequestConveyor _requestConveyor;

		public BonusGameServiceV1Api(IGameSession gameSession, IRequestConveyor requestConveyor)
		{
			_gameSession = gameSession;
			_requestConveyor = requestConveyor;
		}

		public Task<BonusGameApiDescriptionDto> GetBonusGameInfos(string gameType, bool retry = true)
		{
			// The prefix is written literally here, so changing BonusGameEndPoint affects only
			// PlayBonusGame.
			var address = new RpcAddress(ServerCommunicator.BonusGame, $"client/game/{gameType}", RequestPlacement.Path);
			return _requestConveyor.MakeRequest<BonusGameApiDescriptionDto>(address, GetCommonRequestConfig(), new RequestExecutionParams(retry));
		}

		public Task<BonusGameApiPreviewDto> GetGamePreview(string gameUid, bool retry = true)
		{
			var address = new RpcAddress(ServerCommunicator.BonusGame, $"client/game/preview/{gameUid}", RequestPlacement.Path);
			return _requestConveyor.MakeRequest<BonusGameApiPreviewDto>(address, GetCommonRequestConfig(), new RequestExecutionParams(retry));
		}

		public Task<BonusGameApiPlayDto> PlayBonusGame(string gameUid, int pickedItemId, bool retry = true)
		{
			// For example, gameUid "g1" and pickedItemId 3 give POST client/game/play/g1/3.
			var address = new RpcAddress(ServerCommunicator.BonusGame, $"{BonusGameEndPoint}/play/{gameUid}/{pickedItemId}", RequestPlacement.Path, HttpMethod.POST);
			return _requestConveyor.MakeRequest<BonusGameApiPlayDto>(address, GetCommonRequestConfig(), new RequestExecutionParams(retry));
		}

		/// <summary>
		/// Returns a factory rather than the fields, so the ids are read only when the conveyor
		/// invokes it.
		/// </summary>
		private Func<Object> GetCommonRequestConfig()
		{
			return () => new UniformRequest()
				.WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.Fields;
		}
	}
}
