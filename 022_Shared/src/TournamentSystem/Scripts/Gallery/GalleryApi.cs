/*
 * Requests the user's album collection from the collectibles server. The request fields come from
 * a lambda that reads the session's user id and session id only when the conveyor invokes it. The
 * class carries an Obsolete attribute, so every reference to it raises a compiler warning carrying
 * that message.
 */
using System;
using ApiCommunication.API.Infra.Conveyor;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using ApiCommunication.Network;
using System.Threading.Tasks;
using BRITEVEX.Contracts.Session;
using BRITEVEX.SlotoCards.API.Model.Dto;

namespace BRITEVEX.SlotoCards.API.Gallery
{
	[Obsolete("Do not use this interface in new code. It works incorrect with album re-completion etc.")]
	public class GalleryApi : IGalleryApi
	{
		private readonly IGameSession _gameSession;
		/// <summary>
		/// Static because the path has no per-call part.
		/// </summary>
		private static readonly RpcAddress GetAlbumCollectiblesRpc = new RpcAddress(ServerCommunicator.Collectibles, "collection");
		private readonly IRequestConveyor _requestConveyor;

		public GalleryApi(IGameSession gameSession, IRequestConveyor requestConveyor)
		{
			_gameSession = gameSession;
			_requestConveyor = requestConveyor;
		}

		public Task<AlbumCollectionDto> GetAlbumCollection()
		{
			Func<object> func = () =>
				new UniformRequest()
					.WithUserIdUnderscore(_gameSession.UserId)
					.WithSessionIdUnderscore(_gameSession.SessionId)
					.Fields;

			// Returns the conveyor's task directly; nothing is cached, so each call makes a new
			// request.
			return _requestConveyor.MakeRequest<AlbumCollectionDto>(GetAlbumCollectiblesRpc, func, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded");
		}
	}
}
