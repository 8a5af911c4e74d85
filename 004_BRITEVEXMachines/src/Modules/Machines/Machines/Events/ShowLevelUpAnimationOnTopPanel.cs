/*
 * Event whose Result task completes when a handler calls Complete, so the sender can await the
 * level-up animation; call Complete once.
 */
using System.Threading.Tasks;

using Core.Controllers.Infra.Events;

using Facebook.Common;

namespace BRITEVEX.Machines.Events
{
	public class ShowLevelUpAnimationOnTopPanel : IEvent
	{
		private readonly TaskCompletionSource<Unit> _completion;

		public ShowLevelUpAnimationOnTopPanel()
		{
			_completion = new TaskCompletionSource<Unit>();
		}

		public Task Result => _completion.Task;
		public void Complete() => _completion.SetResult(Unit.Nothing);
	}
}
