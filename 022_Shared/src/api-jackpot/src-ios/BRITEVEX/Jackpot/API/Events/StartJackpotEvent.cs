/*
 * Event that carries a pending minigame creation task and lets a handler signal that it has
 * finished by calling Complete. Code waiting on Result sees that signal.
 */
using Core.Controllers.Infra.Events;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Events
{
	public class StartJackpotEvent : IEvent
	{
		private readonly TaskCompletionSource<Unit> _taskCompletionSource;
		public readonly Task<JackpotCreateMinigameResponse> MinigameResponseTask;

		public Task Result
		{
			get { return _taskCompletionSource.Task; }
		}

		public StartJackpotEvent(Task<JackpotCreateMinigameResponse> minigameResponseTask)
		{
			MinigameResponseTask = minigameResponseTask;
			_taskCompletionSource = new TaskCompletionSource<Unit>();
		}

		public void Complete()
		{
			// SetResult throws if the task is already completed, so Complete must be called only
			// once.
			_taskCompletionSource.SetResult(Unit.Nothing);
		}
	}
}
