/*
 * Starts named Autofac lifetime scopes, either under a given parent or without one.
 */
using Autofac;

namespace BRITEVEX.AutofacExtensions.Factories
{
    public interface IScopeFactory
    {
        ILifetimeScope StartScope(string name);
        ILifetimeScope StartScope(ILifetimeScope parent, string name);
    }
}
