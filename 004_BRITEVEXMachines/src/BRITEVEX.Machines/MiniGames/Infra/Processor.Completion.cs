/*
 * Hands a scene to its own Complete with this processor. It throws first if the processor's
 * cancellation token is already cancelled, so no scene starts after cancellation.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public partial class Processor
	{
		public Task<TResult> WaitCompletion<TScene, TResult>(TScene scene) where TScene : ICompletion<TResult>
		{
			_cancellationToken.ThrowIfCancellationRequested();
			return scene.Complete(this);
		}

		public Task WaitCompletion<TScene>(TScene scene) where TScene : ICompletion
		{
			_cancellationToken.ThrowIfCancellationRequested();
			return scene.Complete(this);
		}
	}
}
