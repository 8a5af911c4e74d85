/*
 * Sends the two legacy bonus RPCs, for listing and collecting, through the request conveyor as
 * form-encoded requests tied to the current game session. The communicator and both RPC addresses
 * are built once in the constructor from a configuration key. Each call builds its payload from
 * the session's user and session ids.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;
using BRITEVEX.UserBonuses.API.Legacy.Dto;

namespace BRITEVEX.UserBonuses.API.Legacy
{
	public class LegacyUserBonusApi : ILegacyUserBonusApi
	{
		private readonly RpcAddress _getUserBonusesRpc;
		private readonly RpcAddress _collectBonusRpc;

		private readonly IGameSession _gameSession;
		private readonly IRequestConveyor _requestConveyor;
		private readonly ApiCommunication.API.Infra.Communicators.IServerCommunicator _communicator;

		public LegacyUserBonusApi(IGameSession gameSession, IRequestConveyor requestConveyor,
			IServerCommunicatorBuilder serverCommunicatorBuilder)
		{
			_gameSession = gameSession;
			_requestConveyor = requestConveyor;

			_communicator =
				serverCommunicatorBuilder.Build("stage_data:bonus_legacy_path", ServerCommunicatorType.ClientApi);

			_getUserBonusesRpc = new RpcAddress(_communicator, "getUserBonuses.do");
			_collectBonusRpc = new RpcAddress(_communicator, "collectBonus.do");
		}

		public async Task<CollectLegacyBonusResponse> CollectBonus(string bonusId, string bonusType = null)
		{
			// The payload is passed as a delegate, so the session ids are read when the conveyor
			// invokes it, not when this method starts.
			object BuildPayload() => new UniformRequest()
				.WithUserIdCamelCase(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.WithField("bonusId", bonusId)
				.WithField("bonusType", bonusType)
				.Fields;

			// Collecting is sent with allowQuerying false, unlike listing.
			var requestParams = new RequestExecutionParams(allowQuerying: false);

			return await _requestConveyor.MakeRequest<CollectLegacyBonusResponse>(
				_collectBonusRpc, BuildPayload, requestParams, contentType: "application/x-www-form-urlencoded").ConfigureAwait(false);
		}

		public async Task<LegacyBonus[]> GetUserBonuses()
		{
			// Listing sends the user id under both the camelCase and the underscore field names,
			// while collecting sends only camelCase.
			object BuildPayload() => new UniformRequest()
				.WithUserIdCamelCase(_gameSession.UserId)
				.WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.Fields;

			var requestParams = new RequestExecutionParams(allowQuerying: true);

			return await _requestConveyor.MakeRequest<LegacyBonus[]>(_getUserBonusesRpc, BuildPayload, requestParams,
				contentType: "application/x-www-form-urlencoded").ConfigureAwait(false);
		}
	}
}
