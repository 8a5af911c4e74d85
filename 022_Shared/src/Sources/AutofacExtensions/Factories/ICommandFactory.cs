/*
 * Resolves commands by type, plainly or via TryGet, and WithScope yields a factory bound to
 * another Autofac scope.
 */
using Autofac;

namespace BRITEVEX.AutofacExtensions.Factories
{
    public interface ICommandFactory
    {
        T Get<T>();
        bool TryGet<T>(out T command) where T : class;
        ICommandFactory WithScope(ILifetimeScope scope);
    }

    public interface ICommandFactoryAware
    {
        ICommandFactory CommandFactory { get; }
    }
}
