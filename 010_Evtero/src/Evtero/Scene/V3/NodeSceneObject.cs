/*
 * Hosts a V3 AbstractNode inside the older SceneObject tree. Each frame, the scene object's world
 * model is copied into a transform the node reads as its host, and then the node is updated and
 * drawn. Hosts are cached per node in a ConditionalWeakTable, so For returns the same wrapper
 * every time. CanvasOf gives any SceneObject a single ContainerNode child to attach nodes to.
 * Events reach the node before the scene object's own handling. Disposing the host unregisters it
 * and disposes the wrapped node.
 */
using System.Runtime.CompilerServices;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Models;

namespace Evtero.Scene.V3
{
    public class NodeSceneObject : SceneObject
    {
        /// <summary>
        /// A ConditionalWeakTable does not keep its keys alive, so an entry here does not keep a
        /// node from being collected.
        /// </summary>
        private static readonly ConditionalWeakTable<AbstractNode, NodeSceneObject> Hosts = new ConditionalWeakTable<AbstractNode, NodeSceneObject>();
        /// <summary>
        /// Holds the canvas lazily created for each scene object by CanvasOf.
        /// </summary>
        private static readonly ConditionalWeakTable<SceneObject, ContainerNode> Canvases = new ConditionalWeakTable<SceneObject, ContainerNode>();
        private static readonly AbstractModel[] NoCustomModels = new AbstractModel[0];

        private readonly TransformModel _hostModel = new TransformModel();
        private RenderContext _renderContext;

        /// <summary>
        /// Private, so For is the only way to create a host and there is at most one per node.
        /// </summary>
        private NodeSceneObject(AbstractNode node) : base(node.Game)
        {
            Node = node;
            // The node takes this model as its host transform, and UpdateSelf refreshes it every
            // frame.
            Node.HostTransformModel = _hostModel;
            Id = node.Id;
            DrawOrder = node.DrawOrder;
        }

        public AbstractNode Node { get; private set; }

        public static NodeSceneObject For(AbstractNode node)
        {
            return Hosts.GetValue(node, n => new NodeSceneObject(n));
        }

        /// <summary>
        /// Maps a component to the object that represents it in the scene tree. A sound player node
        /// maps to its Host, or to itself if it has none. A node with a registered host maps to
        /// that host. Anything else maps to itself.
        /// </summary>
        internal static GameComponent HostOf(GameComponent component)
        {
            var sound = component as SoundPlayerNode;
            if (sound != null)
                return (GameComponent)sound.Host ?? sound;
            var node = component as AbstractNode;
            NodeSceneObject host;
            return node != null && Hosts.TryGetValue(node, out host) ? host : component;
        }

        /// <summary>
        /// If the scene object already hosts a container node, that node is the canvas. Otherwise
        /// one canvas is created on first call, given the same Id, and added as a hosted child.
        /// </summary>
        public static ContainerNode CanvasOf(SceneObject sceneObject)
        {
            var host = sceneObject as NodeSceneObject;
            if (host != null && host.Node is ContainerNode)
                return (ContainerNode)host.Node;
            return Canvases.GetValue(sceneObject, so =>
            {
                var canvas = new ContainerNode(so.Game) { Id = so.Id };
                so.AddChild(For(canvas));
                return canvas;
            });
        }

        protected override void UpdateSelf(GameTime time)
        {
            base.UpdateSelf(time);
            DrawOrder = Node.DrawOrder;
            // Origin and world params are copied before Node.Update, so the node builds its world
            // transform from this frame's scene model.
            _hostModel.Origin = sceneModel.origin;
            _hostModel.SetWorldParams(sceneModel.worldPosition, sceneModel.worldTransform, sceneModel.worldColor);
            if (Node.Active)
                Node.Update(time, _hostModel, NoCustomModels);
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            if (Node.Visible)
            {
                // The render context is rebuilt only when the batch manager changes.
                if (_renderContext == null || _renderContext.BatchStateManager != manager)
                    _renderContext = new RenderContext(manager);
                Node.Draw(_renderContext);
            }
            return false;
        }

        public override void DispatchEvent(Event e)
        {
            // The node handles the event first. The scene object's dispatch runs only if no node
            // accepted it.
            Node.SendEvent(e);
            if (!e.IsAccepted)
                base.DispatchEvent(e);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The node is initialized after the host and deinitialized before it, so it always
            // runs inside an initialized host.
            Node.Initialize();
        }

        public override void Deinitialize()
        {
            Node.Deinitialize();
            base.Deinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the registration and detaches the host model before disposing the node.
                // The parent's canvas entry is cleared only when this host carries that canvas.
                Hosts.Remove(Node);
                Node.HostTransformModel = null;
                ContainerNode canvas;
                var parent = Parent as SceneObject;
                if (parent != null && Canvases.TryGetValue(parent, out canvas) && canvas == Node)
                    Canvases.Remove(parent);
                Node.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
