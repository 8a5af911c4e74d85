/*
 * Creates views through the Autofac container and attaches them to the scene graph. A registered
 * IUIFactory is preferred, with the concrete UIFactory used when none is registered. A view that
 * is a scene node is added to the optional container and linked to ViewDetacher. Any exception is
 * logged and swallowed, so callers receive default(T) on failure.
 */
using Autofac;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using XLog;

namespace BRITEVEX.Viper.Extensions
{
    public static class ViewUtilities
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ViewUtilities));

        /// <summary>
        /// Uses SceneResourceAttribute to locate the view's resource.
        /// </summary>
        public static T CreateView<T>(IComponentContext context, ContainerNode container = null, object tag = null) where T : IDisposableOwner
        {
            return CreateView<T, SceneResourceAttribute>(context, container, tag);
        }

        public static T CreateView<T, TAttr>(IComponentContext context, ContainerNode container, object tag = null)
            where T : IDisposableOwner where TAttr : ResourcePathAttribute
        {
            try
            {
                if (!context.TryResolve(out IUIFactory uiFactory))
                    uiFactory = context.Resolve<UIFactory>();
                T view = uiFactory.Create<T, TAttr>(true, tag);
                // A view that is not an AbstractNode is returned as is, without being added to the
                // container or linked.
                if (view is AbstractNode node)
                {
                    container?.AddChild(node);
                    ViewDetacher.LinkTo(node);
                }
                return view;
            }
            catch (System.Exception e)
            {
                // Resolve failures and creation failures are both handled here, so callers must
                // check the result rather than catch an exception.
                Log.Error($"ResolveView {typeof(T)} failed", e);
                return default(T);
            }
        }

        public static void DetachFromParent(AbstractNode node)
        {
            if (node.Parent != null)
                node.Parent?.RemoveChild(node);
        }
    }
}
