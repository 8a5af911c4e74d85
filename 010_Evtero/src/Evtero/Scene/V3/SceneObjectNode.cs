/*
 * Wraps an older SceneObject as a V3 AbstractNode, the reverse of NodeSceneObject. Each update
 * copies the node's world transform, color, origin and bounding size into a SceneObjectModel and
 * passes it to the scene object. Drawing, events and initialization are forwarded the same way.
 * Wrappers are cached per scene object in a ConditionalWeakTable. AsNode unwraps host objects
 * instead of wrapping them again.
 */
using System.Runtime.CompilerServices;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Models;

namespace Evtero.Scene.V3
{
    public class SceneObjectNode : AbstractNode
    {
        private static readonly ConditionalWeakTable<SceneObject, SceneObjectNode> Hosts = new ConditionalWeakTable<SceneObject, SceneObjectNode>();

        private readonly SceneObjectModel _parentModel = new SceneObjectModel();
        private readonly ImageAdjustModel _parentImageModel = new ImageAdjustModel();
        private readonly ModelCollection _customModels = new ModelCollection();
        /// <summary>
        /// Draw has no time argument, so it reuses the time from the last Update. This is
        /// GameTime.Zero before the first one.
        /// </summary>
        private GameTime _time = GameTime.Zero;

        private SceneObjectNode(SceneObject sceneObject) : base(sceneObject.Game)
        {
            SceneObject = sceneObject;
            Id = sceneObject.Id;
            DrawOrder = sceneObject.DrawOrder;
        }

        public SceneObject SceneObject { get; private set; }

        public static SceneObjectNode For(SceneObject sceneObject)
        {
            return Hosts.GetValue(sceneObject, so => new SceneObjectNode(so));
        }

        /// <summary>
        /// Returns null for null. A NodeSceneObject or SoundPlayerNodeSceneObject returns the node
        /// it already hosts, so a node is never wrapped in a host inside a wrapper. Any other scene
        /// object gets its cached wrapper.
        /// </summary>
        public static AbstractNode AsNode(SceneObject sceneObject)
        {
            if (sceneObject == null)
                return null;
            var nodeHost = sceneObject as NodeSceneObject;
            if (nodeHost != null)
                return nodeHost.Node;
            var soundHost = sceneObject as SoundPlayerNodeSceneObject;
            if (soundHost != null)
                return soundHost.Node;
            return For(sceneObject);
        }

        /// <summary>
        /// Looks up an existing wrapper without creating one. Returns null if none is registered.
        /// </summary>
        public static SceneObjectNode Find(SceneObject sceneObject)
        {
            SceneObjectNode host;
            return Hosts.TryGetValue(sceneObject, out host) ? host : null;
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            _time = time;
            // Runs after base.Update and reads the node's transform and bounding rect into the
            // model handed to the scene object.
            var world = TransformModel.WorldTransform;
            _parentModel.worldPosition = world.Position;
            _parentModel.worldTransform = world.Transform;
            _parentModel.worldColor = TransformModel.WorldColor;
            _parentModel.origin = TransformModel.Origin;
            _parentModel.size = new Size(BoundingRect.Width, BoundingRect.Height);
            // Every dirty flag is set each frame, so the scene object gets the whole model.
            _parentModel.Dirty = SceneObjectModel.DirtyFlags.All;
            // Disabled scene objects skip their update, but the model above is still refreshed.
            if (SceneObject.Enabled)
                SceneObject.Update(time, _parentModel, _parentImageModel, _customModels);
        }

        public override void Draw(RenderContext renderContext)
        {
            if (SceneObject.Visible)
                SceneObject.Draw(_time, renderContext.BatchStateManager);
        }

        public override bool IsInterruptBatch
        {
            // Reports a batch interrupt only while the scene object is visible.
            get { return SceneObject.Visible && SceneObject.IsInterruptBatch; }
        }

        public override void DispatchEvent(Event e)
        {
            // Hidden scene objects receive no events, and the base dispatch is never called.
            if (SceneObject.Visible)
                SceneObject.SendEvent(e);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SceneObject.Initialize();
        }

        protected override void OnDeinitialize()
        {
            SceneObject.Deinitialize();
            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters the wrapper before disposing the scene object, so For creates a
                // fresh wrapper if that object is wrapped again.
                Hosts.Remove(SceneObject);
                SceneObject.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
