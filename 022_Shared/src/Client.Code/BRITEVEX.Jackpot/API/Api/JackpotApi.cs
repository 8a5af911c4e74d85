/*
 * Calls the jackpot server through a request conveyor to get the jackpot config, create, list and
 * play minigames, and read progression. Each method builds a local fieldsProvider from its
 * arguments and the current session, then passes it to the conveyor with an RpcAddress and
 * execution params. GetJackpots, GetMinigames and GetProgression are marked retryable, while
 * CreateMinigame and PlayMinigame are not. Every await uses ConfigureAwait(false), so
 * continuations may run off the calling context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Api
{
	public class JackpotApi : IJackpotApi, IJackpotMinigameApi
	{
		/// <summary>
		/// Error code that PlayMinigame hands to MakeRequestSafe along with the request.
		/// </summary>
		private const long ErrorMiniGameVersionConflict = 36006;

		/// <summary>
		/// The two GET addresses use UrlPath placement, and the POST addresses use Body placement.
		/// </summary>
		private static readonly RpcAddress Jackpots = new RpcAddress(
			ServerCommunicator.JackPot,
			"v2/config",
			RequestPlacement.UrlPath,
			HttpMethod.Get);

		private static readonly RpcAddress MinigamesCreate = new RpcAddress(
			ServerCommunicator.JackPot,
			"minigames/create",
			RequestPlacement.Body,
			HttpMethod.Post);

		private static readonly RpcAddress MinigamesGet = new RpcAddress(
			ServerCommunicator.JackPot,
			"minigames/get",
			RequestPlacement.Body,
			HttpMethod.Post);

		private static readonly RpcAddress ProgressionGet = new RpcAddress(
			ServerCommunicator.JackPot,
			"v2/progression",
			RequestPlacement.UrlPath,
			HttpMethod.Get);

		private readonly IGameSession _session;
		private readonly IRequestConveyor _requestConveyor;

		public JackpotApi(
			IGameSession session,
			IRequestConveyor requestConveyor)
		{
			_session = session;
			_requestConveyor = requestConveyor;
		}

		public async Task<JackpotsDto> GetJackpots(bool includeStaticData, bool includeWinners, int? machineId = null)
		{
			// A local function passed as a delegate, so the fields are built only when the
			// conveyor invokes it, not here.
			object fieldsProvider() =>
				new UniformRequest()
					.WithField("include_static_data", includeStaticData)
					.WithField("include_winners", includeWinners)
					.WithField("machine_id", machineId)
					.Fields;

			return await _requestConveyor
				.MakeRequest<JackpotsDto>(
					Jackpots,
					fieldsProvider,
					new RequestExecutionParams(retryable: true, requireUserIdAndSessionId: true))
				.ConfigureAwait(false);
		}

		public async Task<JackpotCreateMinigameResponse> CreateMinigame(string token)
		{
			// Reads _session.UserId and SessionId when the provider runs, so it picks up the
			// session values current at that moment.
			object fieldsProvider() =>
				new UniformRequest()
					.WithField("evidence_token", token)
					.WithUserIdUnderscore(_session.UserId)
					.WithSessionIdUnderscore(_session.SessionId)
					.Fields;

			return await _requestConveyor
				.MakeRequest<JackpotCreateMinigameResponse>(
					MinigamesCreate,
					fieldsProvider,
					new RequestExecutionParams(retryable: false))
				.ConfigureAwait(false);
		}

		public async Task<IReadOnlyCollection<JackpotGetMinigameResponse>> GetMinigames()
		{
			object fieldsProvider() =>
				new UniformRequest()
					.WithUserIdUnderscore(_session.UserId)
					.WithSessionIdUnderscore(_session.SessionId)
					.Fields;

			// The response is read as an array and returned through IReadOnlyCollection, which
			// arrays implement.
			return await _requestConveyor
				.MakeRequest<JackpotGetMinigameResponse[]>(
					MinigamesGet,
					fieldsProvider,
					new RequestExecutionParams(retryable: true))
				.ConfigureAwait(false);
		}

		public async Task<UniformResponse<JackpotPlayMinigameResponse>> PlayMinigame(long minigameId, string version)
		{
			// Built on every call because the minigame id is part of the path: id 42 gives
			// minigames/42/play.
			var url = new RpcAddress(
				ServerCommunicator.JackPot,
				$"minigames/{minigameId}/play",
				RequestPlacement.Body,
				HttpMethod.Post);

			object fieldsProvider() =>
				new UniformRequest()
					.WithField("version", version)
					.WithUserIdUnderscore(_session.UserId)
					.WithSessionIdUnderscore(_session.SessionId)
					.Fields;

			// MakeRequestSafe returns a UniformResponse wrapper rather than the bare DTO, and it
			// also receives the error code above.
			return await _requestConveyor.MakeRequestSafe<JackpotPlayMinigameResponse>(
					url,
					fieldsProvider,
					new RequestExecutionParams(retryable: false),
					ErrorMiniGameVersionConflict)
				.ConfigureAwait(false);
		}

	    /// <summary>
	    /// Sends the same session and user fields as GetMinigames, but through a retryable GET
	    /// address that requires user and session ids.
	    /// </summary>
	    public async Task<JackpotProgressionInfoResponse> GetProgression() {
	        object fieldsProvider() =>
	            new UniformRequest()
	                .WithSessionIdUnderscore(_session.SessionId)
	                .WithUserIdUnderscore(_session.UserId)
	                .Fields;

	        return await _requestConveyor
	            .MakeRequest<JackpotProgressionInfoResponse>(
	                ProgressionGet,
	                fieldsProvider,
	                new RequestExecutionParams(retryable: true, requireUserIdAndSessionId: true))
	            .ConfigureAwait(false);
	    }
	}
}
