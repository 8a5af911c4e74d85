/*
 * Resolves slot components from an Autofac lifetime scope, either the one held since construction
 * or one passed by the caller. The overloads that take a scope fall back to the held scope when
 * given null. The Type overload returns null instead of throwing when the resolved object is not a
 * SlotComponentBase.
 */
using System;
using Autofac;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots
{
    public class ComponentFactory
    {
        private readonly ILifetimeScope _lifetimeScope;

        public ComponentFactory(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        public bool IsRegistered<T>() 
            where T : SlotComponentBase
        {
            return _lifetimeScope.IsRegistered<T>();
        }

        public T Create<T>()
            where T : SlotComponentBase
        {
            return _lifetimeScope.Resolve<T>();
        }

        public bool IsRegistered<T>(ILifetimeScope scope)
            where T : SlotComponentBase
        {
            // If scope is null, the constructor's scope is checked. For example,
            // IsRegistered<T>(null) gives the same answer as IsRegistered<T>().
            return (scope ?? _lifetimeScope).IsRegistered<T>();
        }

        public T Create<T>(ILifetimeScope scope)
            where T : SlotComponentBase
        {
            return (scope ?? _lifetimeScope).Resolve<T>();
        }

        public SlotComponentBase Create(Type componentType)
        {
			return _lifetimeScope.Resolve(componentType) as SlotComponentBase;
        }
    }
}
