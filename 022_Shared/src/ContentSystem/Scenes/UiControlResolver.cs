using System;
using System.Reflection;
using Autofac;
using Evtero.Content;
using Evtero.Scene.V3;

namespace ContentSystem.Scenes
{
    public class UiControlResolver : IUiControlResolver
    {
        public object[] ResolveArguments(ParameterInfo[] parameters, ContainerNode root, IHierarchicContentManager contentManager, ILifetimeScope scope)
        {
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                if (type.IsInstanceOfType(root))
                    args[i] = root;
                else if (type.IsInstanceOfType(contentManager) || type == typeof(IHierarchicContentManager))
                    args[i] = contentManager;
                else if (scope != null)
                    args[i] = scope.Resolve(type);
                else if (parameters[i].HasDefaultValue)
                    args[i] = parameters[i].DefaultValue;
                else
                    throw new InvalidOperationException(string.Format("Can't resolve {0} of {1} without a scope", type.Name, parameters[i].Member.DeclaringType.Name));
            }
            return args;
        }
    }
}
