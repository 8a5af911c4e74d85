/*
 * A node that owns a list of children kept sorted by DrawOrder, ascending, with equal values in
 * insertion order. It passes initialization, deinitialization, updates, drawing and disposal down
 * to them. Adding a child detaches it from any earlier parent; removing one clears its Parent and
 * then deinitializes it, disposes it or leaves it as is, according to ComponentRemoveMode.
 * SceneObject overloads map scene objects to the nodes they host or wrap. The loops over children
 * work on a copied array, so children may be added or removed during a loop.
 */
using System.Collections.Generic;
using Evtero.Graphics;
using Evtero.Models;

namespace Evtero.Scene.V3
{
    public class ContainerNode : AbstractNode
    {
        private readonly List<AbstractNode> _children;
        /// <summary>
        /// Recomputed on every Draw: true when any visible child drawn reported IsInterruptBatch.
        /// </summary>
        private bool _interruptBatch;

        public ContainerNode(Game game) : this(game, 0)
        {
        }

        public ContainerNode(Game game, int capacity) : base(game)
        {
            _children = new List<AbstractNode>(capacity);
        }

        public override IReadOnlyList<AbstractNode> Children
        {
            get { return _children; }
        }

        public Evtero.Fsm.StateMachine StateMachine
        {
            get
            {
                var control = Evtero.Ext.NodeExtensions.FindByControl(this);
                return control != null ? control.StateMachine : null;
            }
        }

        public void AddChild(AbstractNode child)
        {
            // The old parent removes the child with mode None, so moving it neither disposes nor
            // deinitializes it.
            if (child.Parent != null)
                child.Parent.RemoveChild(child, ComponentRemoveMode.None);
            child.Parent = this;
            _children.Insert(FindInsertIndex(child.DrawOrder), child);
            // If this container is not yet initialized, OnInitialize initializes the child later.
            if (IsInitialized)
                child.Initialize();
        }

        public void AddChild(SceneObject child)
        {
            // Detaches the child from a scene-object parent first; a host wrapper adds its
            // existing node, and any other scene object gets a node from SceneObjectNode.For.
            var oldParent = child.Parent as SceneObject;
            if (oldParent != null)
                oldParent.RemoveChild(child, ComponentRemoveMode.None);
            AddChild(HostedNode(child) ?? SceneObjectNode.For(child));
        }

        public void RemoveChild(SceneObject child)
        {
            RemoveChild(child, ComponentRemoveMode.Deinitialize);
        }

        public void RemoveChild(SceneObject child, ComponentRemoveMode mode)
        {
            // Uses Find rather than For, so a scene object that was never wrapped is ignored.
            var node = HostedNode(child) ?? SceneObjectNode.Find(child);
            if (node != null)
                RemoveChild(node, mode);
        }

        private static AbstractNode HostedNode(SceneObject sceneObject)
        {
            var host = sceneObject as NodeSceneObject;
            if (host != null)
                return host.Node;
            var sound = sceneObject as SoundPlayerNodeSceneObject;
            return sound != null ? sound.Node : null;
        }

        public static implicit operator ContainerNode(SceneObject sceneObject)
        {
            return sceneObject == null ? null : NodeSceneObject.CanvasOf(sceneObject);
        }

        public void RemoveChild(AbstractNode child)
        {
            RemoveChild(child, ComponentRemoveMode.Deinitialize);
        }

        public void RemoveChild(AbstractNode child, ComponentRemoveMode removalMode)
        {
            // A node that is not a child here is ignored and its Parent is left untouched.
            if (!_children.Remove(child))
                return;
            // Parent is cleared before the remove mode runs, so the child is already detached when
            // it is deinitialized or disposed.
            child.Parent = null;
            ApplyRemoveMode(child, removalMode);
            OnChildRemoved(child, removalMode);
        }

        protected virtual void OnChildRemoved(AbstractNode child, ComponentRemoveMode mode)
        {
        }

        public void RemoveAllChildren()
        {
            RemoveAllChildren(ComponentRemoveMode.Deinitialize);
        }

        public void RemoveAllChildren(ComponentRemoveMode mode)
        {
            // Clears the list first and then handles each child from the copy.
            var children = _children.ToArray();
            _children.Clear();
            foreach (var child in children)
            {
                child.Parent = null;
                ApplyRemoveMode(child, mode);
                OnChildRemoved(child, mode);
            }
        }

        public T GetFirstChild<T>() where T : class
        {
            for (int i = 0; i < _children.Count; i++)
            {
                var child = _children[i] as T;
                if (child != null)
                    return child;
            }
            return null;
        }

        /// <summary>
        /// Detaches every child without deinitializing or disposing it and returns them in draw
        /// order.
        /// </summary>
        public List<AbstractNode> ExtractChildren()
        {
            var children = new List<AbstractNode>(_children);
            _children.Clear();
            foreach (var child in children)
                child.Parent = null;
            return children;
        }

        public void MoveChildrenToNode(ContainerNode target)
        {
            // Each child is re-inserted into the target by draw order and initialized there if the
            // target is already initialized.
            foreach (var child in ExtractChildren())
                target.AddChild(child);
        }

        internal void OnChildDrawOrderChanged(AbstractNode child)
        {
            // Removing and re-inserting keeps the list sorted after a DrawOrder change.
            _children.Remove(child);
            _children.Insert(FindInsertIndex(child.DrawOrder), child);
        }

        /// <summary>
        /// Scans back from the end past children with a larger DrawOrder, so a new child lands
        /// after all equal values; for orders [0,1,1,3], a new 1 gets index 3, between the last 1
        /// and the 3.
        /// </summary>
        private int FindInsertIndex(int drawOrder)
        {
            int index = _children.Count;
            while (index > 0 && _children[index - 1].DrawOrder > drawOrder)
                index--;
            return index;
        }

        /// <summary>
        /// Modes other than Dispose and Deinitialize leave the child as it is.
        /// </summary>
        private static void ApplyRemoveMode(AbstractNode child, ComponentRemoveMode mode)
        {
            switch (mode)
            {
                case ComponentRemoveMode.Dispose:
                    child.Dispose();
                    break;
                case ComponentRemoveMode.Deinitialize:
                    child.Deinitialize();
                    break;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            foreach (var child in _children.ToArray())
                child.Initialize();
        }

        protected override void OnDeinitialize()
        {
            base.OnDeinitialize();
            foreach (var child in _children.ToArray())
                child.Deinitialize();
        }

        /// <summary>
        /// Children receive this node's TransformModel, just refreshed by base.Update, as their
        /// parent transform; inactive children are skipped.
        /// </summary>
        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            foreach (var child in _children.ToArray())
            {
                if (child.Active)
                    child.Update(time, TransformModel, customModels);
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            _interruptBatch = false;
            // Children are drawn in list order, lowest draw order first, so higher orders are
            // drawn later; hidden children are skipped.
            foreach (var child in _children.ToArray())
            {
                if (child.Visible)
                {
                    child.Draw(renderContext);
                    _interruptBatch |= child.IsInterruptBatch;
                }
            }
        }

        public override bool IsInterruptBatch
        {
            get { return _interruptBatch; }
        }

        /// <summary>
        /// On disposal, each child's Parent is cleared and the child is disposed as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                var children = _children.ToArray();
                _children.Clear();
                foreach (var child in children)
                {
                    child.Parent = null;
                    child.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
