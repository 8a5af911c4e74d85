/*
 * Load step whose Execute hands back an already completed task and does no other work, so it
 * finishes at once.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class SlotoClubRepositoryProviderExtender : TaskResultNodeBase
	{
		private readonly GameSession _gameSession;

		public SlotoClubRepositoryProviderExtender(GameSession gameSession)
		{
			_gameSession = gameSession;
		}

		public override Task Execute()
		{
			return Task.FromResult(Task.CompletedTask);
		}
	}
}
