/*
 * Fetches ace mini-game data through the injected API and turns each returned DTO into a model
 * with the shared model builder. Each method awaits the API call before building, so an exception
 * from the API reaches the caller and no model is built.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.Service
{
	public class AceGamesService : IAceGamesService
	{
		private readonly IAceMiniGameApi _aceApi;
		private readonly CollectiblesModelBuilder _modelBuilder;

		public AceGamesService(IAceMiniGameApi aceApi,
			CollectiblesModelBuilder modelBuilder)
		{
			_aceApi = aceApi;
			_modelBuilder = modelBuilder;
		}

		public async Task<AceMiniGamePreviewModel> GetAceGamePreview(string gameId)
		{
			var dto = await _aceApi.GetAceGamePreviewDto(gameId);
			return _modelBuilder.BuildAceGamePreviewModel(dto);
		}

		public async Task<AceMiniGamePlayModel> PlayAceGame(string gameId)
		{
			var dto = await _aceApi.PlayAceGame(gameId);
			return _modelBuilder.BuildAceGamePlayModel(dto);
		}
	}
}
