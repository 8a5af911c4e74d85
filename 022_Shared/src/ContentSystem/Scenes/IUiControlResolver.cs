using System.Reflection;
using Autofac;
using Evtero.Content;
using Evtero.Scene.V3;

namespace ContentSystem.Scenes
{
    // Supplies the arguments of a view's constructor: its scene root, its content manager, the rest from the scope.
    public interface IUiControlResolver
    {
        object[] ResolveArguments(ParameterInfo[] parameters, ContainerNode root, IHierarchicContentManager contentManager, ILifetimeScope scope);
    }
}
