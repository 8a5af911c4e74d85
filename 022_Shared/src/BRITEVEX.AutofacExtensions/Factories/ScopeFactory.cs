/*
 * Opens child lifetime scopes tagged from the parent's tag and a name.
 */
using Autofac;

namespace BRITEVEX.AutofacExtensions.Factories
{
    public class ScopeFactory : IScopeFactory
    {
        private const string TagPattern = "{0}_{1}";

        private readonly ILifetimeScope _parentScope;

        public ScopeFactory(ILifetimeScope parentScope)
        {
            _parentScope = parentScope;
        }

        public ILifetimeScope StartScope(string name)
        {
            return StartScope(_parentScope, name);
        }

        public ILifetimeScope StartScope(ILifetimeScope parent, string name)
        {
            // For a parent tagged root and the name LoginController, the tag is
            // root_LoginController.
            var tag = string.Format(TagPattern, parent.Tag, name);
            var result = parent.BeginLifetimeScope(tag);

            var builder = new ContainerBuilder();
            // Registers the new scope in its own registry as ILifetimeScope and IComponentContext,
            // so anything resolved from it that asks for either gets this scope; the caller owns
            // disposal.
            builder
                .RegisterInstance(result)
                .As<ILifetimeScope>()
                .As<IComponentContext>();
            builder.Update(result.ComponentRegistry);
            return result;
        }
    }
}
