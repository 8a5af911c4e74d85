/*
 * Implements the ace game service without calling any API: both methods return already-completed
 * tasks holding the Empty preview or play model, whatever game id is passed.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.Service
{
	public class AceGamesServiceStub : IAceGamesService
	{
		public Task<AceMiniGamePreviewModel> GetAceGamePreview(string gameId)
		{
			return Task.FromResult(AceMiniGamePreviewModel.Empty);
		}

		public Task<AceMiniGamePlayModel> PlayAceGame(string gameId)
		{
			return Task.FromResult(AceMiniGamePlayModel.Empty);
		}
	}
}
