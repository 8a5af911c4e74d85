/*
 * Combines several mini-game factories into one, so callers can ask a single object about any game
 * id. The injected sequence is copied into an array once, and every lookup walks it in that order.
 * A request goes to the first factory that reports the id as existing, so if two factories claim
 * the same id, the earlier one wins. Unknown ids throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.Composition
{
	public class CompositeMiniGameFactory : IMiniGameFactory
	{
		private readonly IMiniGameFactory[] _miniGameFactories;

		public CompositeMiniGameFactory(IEnumerable<IMiniGameFactory> miniGameFactories)
		{
			_miniGameFactories = miniGameFactories.ToArray();
		}

		public T GetMinigame<T>(int gameId, ILifetimeScope scope)
		{
			IMiniGameFactory[] miniGameFactories = _miniGameFactories;
			foreach (IMiniGameFactory miniGameFactory in miniGameFactories)
			{
				if (miniGameFactory.IsMinigameExists(gameId))
				{
					return miniGameFactory.GetMinigame<T>(gameId, scope);
				}
			}
			throw new NotImplementedException($"Minigame #{gameId} is not implemented yet");
		}

		public bool IsMinigameExists(int gameId)
		{
			return _miniGameFactories.Any((IMiniGameFactory f) => f.IsMinigameExists(gameId));
		}

		public Type GetMinigameType(int gameId)
		{
			IMiniGameFactory[] miniGameFactories = _miniGameFactories;
			foreach (IMiniGameFactory miniGameFactory in miniGameFactories)
			{
				if (miniGameFactory.IsMinigameExists(gameId))
				{
					return miniGameFactory.GetMinigameType(gameId);
				}
			}
			throw new NotImplementedException($"Minigame #{gameId} is not implemented yet");
		}

		public IEnumerable<Type> GetSupportedTypes()
		{
			// Concatenates every inner factory's supported types lazily, in factory order, without
			// removing duplicates.
			return _miniGameFactories.SelectMany((IMiniGameFactory f) => f.GetSupportedTypes());
		}
	}
}
