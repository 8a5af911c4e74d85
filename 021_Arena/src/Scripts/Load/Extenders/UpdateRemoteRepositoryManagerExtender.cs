/*
 * Calls UpdateRemoteResourceManager on the games repository that an earlier step stored under
 * GamesRepository.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.Common.Model;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class UpdateRemoteRepositoryManagerExtender : TaskResultNodeBase
	{
	    private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UpdateRemoteRepositoryManagerExtender));

	    public override Task Execute()
		{
			UpdateRemoteResourceManager(GetResult(RepositoryNames.GamesRepository) as GamesRepository);

			return Task.FromResult(Task.CompletedTask);
		}

		private static void UpdateRemoteResourceManager(GamesRepository games)
		{
            Log.Debug(nameof(UpdateRemoteResourceManager) + "()");
			// games must be non-null; there is no check if the named result is missing or has
			// another type.
			games.UpdateRemoteResourceManager();
		}
	}
}
