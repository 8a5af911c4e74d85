/*
 * Looks up mini games by integer id: a caller can check existence or type first, then resolve an
 * instance as T from a supplied Autofac lifetime scope.
 */
using System;
using System.Collections.Generic;
using Autofac;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    public interface IMiniGameFactory
    {
        T GetMinigame<T>(int gameId, ILifetimeScope scope);

        bool IsMinigameExists(int gameId);

        Type GetMinigameType(int gameId);

        IEnumerable<Type> GetSupportedTypes();
    }
}
