/*
 * Resolves mini-games from Autofac by game id through a map of id to type that subclasses supply.
 * It also reports whether an id is known, which type it maps to, and all supported types.
 */
using System;
using System.Collections.Generic;
using Autofac;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    public abstract class MiniGameFactoryBase : IMiniGameFactory
    {
        private readonly ILifetimeScope _lifetimeScope;

        protected abstract Dictionary<int, Type> Minigames { get; }

        protected MiniGameFactoryBase(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        /// <summary>
        /// An unknown id throws NotImplementedException. It resolves from the given scope, falling
        /// back to the constructor's scope when that is null. The cast throws InvalidCastException
        /// if the resolved object is not a T.
        /// </summary>
        public T GetMinigame<T>(int gameId, ILifetimeScope scope)
        {
            Type type;
            if (!Minigames.TryGetValue(gameId, out type))
            {
                throw new NotImplementedException(string.Format("Minigame #{0} is not implemented yet", gameId));
            }

            var minigame = (scope ?? _lifetimeScope).Resolve(type);

            return (T)minigame;
        }

        public bool IsMinigameExists(int gameId)
        {
            return Minigames.ContainsKey(gameId);
        }
        
        public Type GetMinigameType(int gameId)
        {
            Type type;
            if (!Minigames.TryGetValue(gameId, out type))
            {
                throw new NotImplementedException(string.Format("Minigame #{0} is not implemented yet", gameId));
            }
            
            return type;
        }

        public IEnumerable<Type> GetSupportedTypes()
        {
            return Minigames.Values;
        }
    }
}
