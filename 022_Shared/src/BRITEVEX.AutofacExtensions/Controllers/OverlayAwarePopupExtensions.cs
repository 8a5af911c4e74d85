/*
 * Popup helpers for controllers that carry their own overlay factory. Also holds an adapter that
 * lets node-based showing behaviours serve where the older IShowingBehaviour is expected.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public static class OverlayAwarePopupExtensions
    {
        public static Task<OperationResult<TResult>> CreateAndShowPopup<TResult, TController>(
            this TController @this,
            Func<Popup<TResult>> func,
            IViewContext viewContext = null,
            IShowingBehaviour showingBehaviour = null)
            where TController : ControllerBase, IOverlayFactoryAware
        {
            // Supplies the controller's own OverlayFactory and forwards to the
            // PopupControllerExtensions overload that takes an explicit factory.
            return @this.CreateAndShowPopup(@this.OverlayFactory, func, viewContext, showingBehaviour);
        }

        public static Task<OperationResult<T>> ShowPopup<T>(
            this ControllerBase @this,
            Popup<T> popup,
            IViewContext viewContext,
            IShowingBehavior<AbstractNode> showingBehavior)
        {
            // A null behaviour is passed on as null rather than wrapped.
            return BRITEVEX.Shared.ControllerExtensions.ShowPopup(@this, popup, viewContext,
                showingBehavior == null ? null : new NodeShowingBehaviour<AbstractNode>(showingBehavior));
        }

        internal sealed class NodeShowingBehaviour<TScene> : IShowingBehaviour
            where TScene : AbstractNode
        {
            private readonly IShowingBehavior<TScene> _showingBehavior;

            public NodeShowingBehaviour(IShowingBehavior<TScene> showingBehavior)
            {
                _showingBehavior = showingBehavior;
            }

            /// <summary>
            /// Converts the view to a ContainerNode, wraps the child SceneObject as a node, and
            /// casts both to TScene. Nodes of another type make the cast throw
            /// InvalidCastException.
            /// </summary>
            public IDisposable Show(SceneObject view, SceneObject child)
            {
                ContainerNode canvas = view;
                return _showingBehavior.Show((TScene)(AbstractNode)canvas, (TScene)(AbstractNode)SceneObjectNode.For(child));
            }
        }
    }
}
