using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public partial class Processor
	{
		/// <summary>Plays the scene to its end with this processor and answers what it came to.</summary>
		public Task<TResult> WaitCompletion<TScene, TResult>(TScene scene) where TScene : ICompletion<TResult>
		{
			_cancellationToken.ThrowIfCancellationRequested();
			return scene.Complete(this);
		}

		/// <summary>Plays the scene to its end with this processor.</summary>
		public Task WaitCompletion<TScene>(TScene scene) where TScene : ICompletion
		{
			_cancellationToken.ThrowIfCancellationRequested();
			return scene.Complete(this);
		}
	}
}
