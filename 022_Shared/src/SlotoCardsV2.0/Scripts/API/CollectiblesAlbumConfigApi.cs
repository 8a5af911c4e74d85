/*
 * Loads an album's configuration from the collectibles server and keeps each album's request task
 * in a dictionary keyed by album id. A repeat call reuses the stored task unless it faulted, so
 * callers share one request and a failed load is retried. The user and session ids are read from
 * the game session only when the request factory runs. The stub class has the same interface but
 * returns no task at all.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Session;
using BRITEVEX.SlotoCards.API.Model.Dto;
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.API
{
	public class CollectiblesAlbumConfigApi : ICollectiblesAlbumConfigApi
	{
		/// <summary>
		/// Holds tasks, not results, so a request still in flight is handed to later callers as
		/// well.
		/// </summary>
		private readonly ConcurrentDictionary<int, Task<AlbumDto>> _cache =
			new ConcurrentDictionary<int, Task<AlbumDto>>();
		private readonly IGameSession _gameSession;
		private readonly IRequestConveyor _requestConveyor;

		public CollectiblesAlbumConfigApi(IGameSession gameSession, IRequestConveyor requestConveyor)
		{
			_gameSession = gameSession;
			_requestConveyor = requestConveyor;
		}

		public Task<AlbumDto> GetAlbumConfig(int albumId)
		{
			if (_cache.TryGetValue(albumId, out Task<AlbumDto> result))
			{
				// A faulted task is not returned; control falls through to a fresh request, which
				// then replaces the failed entry.
				if (!result.IsFaulted)
				{
					return result;
				}
			}

			RpcAddress rpc = new RpcAddress(ServerCommunicator.Collectibles, "album/" + albumId + "/config");
			Func<object> func = GetCommonRequestConfig();
			result = _requestConveyor.MakeRequest<AlbumDto>(rpc, func, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");

			// Written after MakeRequest returns, so the entry holds the new task even before it
			// completes.
			_cache[albumId] = result;

			return result;
		}

		/*∆----------------------------------------------------------------------∆
		  |                                                                      |
		  |                                PRIVATE                               |
		  |                                                                      |
		  ∆----------------------------------------------------------------------∆*/

		private Func<object> GetCommonRequestConfig()
		{
			Func<object> commandonRequestConfig = () =>
				new UniformRequest()
					.WithUserIdUnderscore(_gameSession.UserId)
					.WithSessionIdUnderscore(_gameSession.SessionId)
					.Fields;

			return commandonRequestConfig;
		}
	}

	public class CollectiblesAlbumConfigApiStub : ICollectiblesAlbumConfigApi
	{
		public Task<AlbumDto> GetAlbumConfig(int albumId)
		{
			// Callers get null for every album id, not a completed task.
			return null;
		}
	}
}
