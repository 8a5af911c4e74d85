/*
 * Per-game slot description that builds its components from an Autofac scope and registers its
 * types on a ContainerBuilder. It also exposes a width flag, component types, protocol versions by
 * name and the API type, and is disposable.
 */
using System;
using System.Collections.Generic;
using Autofac;
using BRITEVEX.Games.API.Api;

namespace BRITEVEX.Machines.Bind
{
    public interface ISlotData : IDisposable
    {
        ISlotComponent[] SlotComponents(ILifetimeScope scope);

        bool IsWide { get; }

        Type ComponentsInfoType { get; }

        void RegisterSlotTypes(ContainerBuilder builder);

        IEnumerable<IComponentType> ComponentsTypes { get; }

        IReadOnlyDictionary<string, int> ProtocolVersionMap { get; }

        ApiType ApiType { get; }
    }
}
