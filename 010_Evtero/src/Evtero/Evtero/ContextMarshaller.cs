using System;
using System.Threading.Tasks;
using Evtero.Threading;

namespace Evtero
{
	/// <summary>
	/// Runs work on a thread environment (the game thread, the main thread...): Marshal waits for it, MarshalAsync posts it
	/// (see ThreadEnvironmentExtensions). While Disabled (the platform is gone) the work is dropped.
	/// </summary>
	public static class ContextMarshaller
	{
		public static bool Disabled { get; set; }

		public static void Marshal(Game game, Action action)
		{
			if (!Disabled)
				game.GameThreadEnvironment.Marshal(action);
		}

		public static Task MarshalAsync(Game game, Action action)
		{
			return MarshalAsync(game.GameThreadEnvironment, action);
		}

		public static Task MarshalAsync(IThreadEnvironment environment, Action action)
		{
			return Disabled ? Task.CompletedTask : environment.MarshalAsync(action);
		}
	}
}
