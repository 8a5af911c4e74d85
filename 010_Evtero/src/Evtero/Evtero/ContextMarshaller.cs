/*
 * Runs actions on a thread environment, usually the game thread taken from the game's platform.
 * With no environment the action runs inline on the caller; with Disabled set the action is
 * dropped and never runs.
 */
using System;
using System.Threading.Tasks;
using Evtero.Threading;

namespace Evtero
{
	public static class ContextMarshaller
	{
		public static bool Disabled { get; set; }

		public static void Marshal(IThreadEnvironment environment, Action action)
		{
			if (Disabled)
				return;
			if (environment == null)
				action();
			else
				environment.Marshal(action);
		}

		public static void Marshal(Game game, Action action)
		{
			// A game whose Platform is null gets its action run inline.
			Marshal(GameThread(game), action);
		}

		public static Task MarshalAsync(IThreadEnvironment environment, Action action)
		{
			if (Disabled)
				return Task.CompletedTask;
			if (environment != null)
				return environment.MarshalAsync(action);
			// An inline run finishes before return, so the completed task is accurate; an
			// exception from the action is thrown here rather than stored in the task.
			action();
			return Task.CompletedTask;
		}

		public static Task MarshalAsync(Game game, Action action)
		{
			return MarshalAsync(GameThread(game), action);
		}

		private static IThreadEnvironment GameThread(Game game)
		{
			return game.Platform == null ? null : game.Platform.GameThreadEnvironment;
		}
	}
}
