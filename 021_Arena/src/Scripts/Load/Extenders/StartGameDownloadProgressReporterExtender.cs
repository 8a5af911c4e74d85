/*
 * Initializes the game download progress reporter with the games repository that an earlier step
 * stored under GamesRepository.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class StartGameDownloadProgressReporterExtender : TaskResultNodeBase
	{
		private readonly GameDownloadProgressReporter _gameProgressReporter;

		public StartGameDownloadProgressReporterExtender(GameDownloadProgressReporter gameProgressReporter)
		{
			_gameProgressReporter = gameProgressReporter;
		}

		public override Task Execute()
		{
			// A missing or mistyped result turns into null and is passed to Initialize as is.
			var games = GetResult(RepositoryNames.GamesRepository) as GamesRepository;
			_gameProgressReporter.Initialize(games);

			return Task.FromResult(Task.CompletedTask);
		}
	}
}
