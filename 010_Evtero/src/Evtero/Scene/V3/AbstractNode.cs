using System;
using System.Collections.Generic;
using Evtero.Components;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Scene.V3.Layout;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// Base of the V3 scene graph: a node with a transform, bounds, draw order, visibility, event filters and a parent.
    /// A point p of the node's space lies at Position + rotated((p - Origin) * Scale) in its parent's space.
    /// </summary>
    public class AbstractNode : GameComponent, IEventListener, IDrawable
    {
        protected static readonly AbstractModel[] EmptyModelCollection = new AbstractModel[0];
        private static readonly IReadOnlyList<AbstractNode> NoChildren = new AbstractNode[0];

        private readonly List<IEventFilter> _eventFilters = new List<IEventFilter>();
        private List<IDisposable> _ownedObjects;
        private LayoutElement _layoutElement;
        private int _drawOrder;
        private bool _hidden;

        public AbstractNode(Game game) : base(game)
        {
            TransformModel = new TransformModel { Owner = this };
        }

        public ContainerNode Parent { get; internal set; }

        /// <summary>The topmost node of the tree this node stands in (the node itself when it has no parent).</summary>
        public AbstractNode Root
        {
            get
            {
                AbstractNode node = this;
                while (node.Parent != null)
                    node = node.Parent;
                return node;
            }
        }

        public virtual IReadOnlyList<AbstractNode> Children
        {
            get { return NoChildren; }
        }

        public TransformModel TransformModel { get; private set; }

        /// <summary>The world place of the older-generation scene object hosting this (parentless) node, if one does.</summary>
        internal TransformModel HostTransformModel { get; set; }

        /// <summary>Local bounds of the node (in its own space, before Origin is applied).</summary>
        public virtual Rectangle BoundingRect { get; set; }

        public LayoutElement LayoutElement
        {
            get { return _layoutElement ?? (_layoutElement = new LayoutElement(this)); }
        }

        public int DrawOrder
        {
            get { return _drawOrder; }
            set
            {
                if (_drawOrder == value)
                    return;
                _drawOrder = value;
                if (Parent != null)
                    Parent.OnChildDrawOrderChanged(this);
            }
        }

        public override bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        public override bool Visible
        {
            get { return !_hidden; }
            set { _hidden = !value; }
        }

        /// <summary>An inactive node is neither updated nor takes events.</summary>
        public bool Active { get; set; } = true;

        public bool BlockEvents { get; set; }

        public List<IEventFilter> EventFilters
        {
            get { return _eventFilters; }
        }

        public RenderSupport RenderSupport
        {
            get { return Game.RenderSupport; }
        }

        public IFramePulse FramePulse
        {
            get { return Game.FramePulse; }
        }

        public IFramePulse GetFramePulse()
        {
            return FramePulse;
        }

        /// <summary>An older-generation scene object taken as a V3 node: the node it hosts, else its host node (SceneObjectNode.AsNode).</summary>
        public static explicit operator AbstractNode(SceneObject sceneObject)
        {
            return SceneObjectNode.AsNode(sceneObject);
        }

        public T AddOwnership<T>(T obj)
        {
            var disposable = obj as IDisposable;
            if (disposable != null)
            {
                if (_ownedObjects == null)
                    _ownedObjects = new List<IDisposable>();
                _ownedObjects.Add(disposable);
            }
            return obj;
        }

        public T RemoveOwnership<T>(T obj)
        {
            var disposable = obj as IDisposable;
            if (disposable != null && _ownedObjects != null)
                _ownedObjects.Remove(disposable);
            return obj;
        }

        /// <summary>A V3 node in an older-generation tree: its one host scene object (a host node gives back its scene object, a sound node its sound host).</summary>
        public static implicit operator SceneObject(AbstractNode node)
        {
            if (node == null)
                return null;
            var host = node as SceneObjectNode;
            if (host != null)
                return host.SceneObject;
            var sound = node as SoundPlayerNode;
            return sound != null ? (BaseSoundSceneObject)sound : NodeSceneObject.For(node);
        }

        #region Search
        public T FindById<T>(FastString id) where T : class
        {
            if (Id == id && this is T)
                return this as T;
            var children = Children;
            for (int i = 0; i < children.Count; i++)
            {
                var found = children[i].FindById<T>(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public AbstractNode FindById(FastString id)
        {
            return FindById<AbstractNode>(id);
        }

        public List<T> FindAllById<T>(FastString id) where T : class
        {
            var list = new List<T>();
            FindAllById(id, list);
            return list;
        }

        public void FindAllById<T>(FastString id, ICollection<T> collection) where T : class
        {
            if (Id == id && this is T)
                collection.Add(this as T);
            var children = Children;
            for (int i = 0; i < children.Count; i++)
                children[i].FindAllById(id, collection);
        }

        public List<T> FindByType<T>() where T : class
        {
            var list = new List<T>();
            FindByType(list);
            return list;
        }

        public void FindByType<T>(ICollection<T> collection) where T : class
        {
            if (this is T)
                collection.Add(this as T);
            var children = Children;
            for (int i = 0; i < children.Count; i++)
                children[i].FindByType(collection);
        }

        /// <summary>Breadth-first search: the node nearest to this one wins.</summary>
        public T BfSearch<T>(FastString id) where T : class
        {
            var queue = new Queue<AbstractNode>();
            queue.Enqueue(this);
            while (queue.Count > 0)
            {
                var node = queue.Dequeue();
                if (node.Id == id && node is T)
                    return node as T;
                var children = node.Children;
                for (int i = 0; i < children.Count; i++)
                    queue.Enqueue(children[i]);
            }
            return null;
        }

        public AbstractNode BfSearch(FastString id)
        {
            return BfSearch<AbstractNode>(id);
        }

        /// <summary>Collects pattern{startIndex}, pattern{startIndex + 1}, ... until one is missing.</summary>
        public IList<T> GetAllChildByPattern<T>(string pattern, int startIndex = 0) where T : class
        {
            var list = new List<T>();
            for (int i = startIndex; ; i++)
            {
                var found = FindById<T>(string.Format(pattern, i));
                if (found == null)
                    break;
                list.Add(found);
            }
            return list;
        }
        #endregion

        #region Transforms
        /// <summary>Works out the world transform of this node and its parents from the current local ones.</summary>
        private void CalculateWorldParams()
        {
            if (Parent != null)
                Parent.CalculateWorldParams();
            TransformModel.CalculateWorldParams(Parent != null ? Parent.TransformModel : HostTransformModel);
        }

        /// <summary>A point of this node's space in world space.</summary>
        public Vector2D CalculateLocalToWorld(Vector2D local)
        {
            CalculateWorldParams();
            return TransformModel.TransformVector(local);
        }

        /// <summary>A world point in this node's space.</summary>
        public Vector2D CalculateWorldToLocal(Vector2D world)
        {
            CalculateWorldParams();
            return TransformModel.InvertTransformVector(world);
        }

        /// <summary>This node's transform model with its world params worked out from the current local ones of it and its parents.</summary>
        public TransformModel CalculateTransformModel()
        {
            CalculateWorldParams();
            return TransformModel;
        }

        /// <summary>
        /// Works out the world params of the given model, its local ones taken as this node's, under this node's parents (their
        /// world transforms worked out from the current local ones first); returns the model.
        /// </summary>
        public TransformModel CalculateTransformModel(TransformModel transformModel)
        {
            if (Parent != null)
                Parent.CalculateWorldParams();
            transformModel.CalculateWorldParams(Parent != null ? Parent.TransformModel : HostTransformModel);
            return transformModel;
        }

        public void RemoveFromParent()
        {
            if (Parent != null)
                Parent.RemoveChild(this);
        }

        /// <summary>Product of the scales of all parents of this node.</summary>
        public Vector2D CalculateParentNodeScaleFactor()
        {
            float x = 1, y = 1;
            for (var node = Parent; node != null; node = node.Parent)
            {
                x *= node.TransformModel.Scale.X;
                y *= node.TransformModel.Scale.Y;
            }
            return new Vector2D(x, y);
        }

        /// <summary>True when the world point falls in the node's BoundingRect.</summary>
        public bool IsInPoint(Point point)
        {
            return IsInPoint(point, BoundingRect);
        }

        public virtual bool IsInPoint(Point point, Rectangle localRect)
        {
            var p = CalculateWorldToLocal(new Vector2D(point.X, point.Y));
            return p.X >= localRect.X && p.X < localRect.X + localRect.Width
                && p.Y >= localRect.Y && p.Y < localRect.Y + localRect.Height;
        }

        #endregion

        #region Events
        /// <summary>
        /// Offers the event to the filters, then to the children from the topmost down, then to this node;
        /// hidden, inactive or blocked nodes take nothing.
        /// </summary>
        public void SendEvent(Event e)
        {
            if (BlockEvents || Hidden || !Active)
                return;
            for (int i = 0; i < _eventFilters.Count; i++)
            {
                if (_eventFilters[i].FilterEvent(this, e))
                    return;
            }
            var children = Children;
            for (int i = children.Count - 1; i >= 0; i--)
            {
                children[i].SendEvent(e);
                if (e.IsAccepted)
                    return;
            }
            DispatchEvent(e);
        }

        public virtual void DispatchEvent(Event e)
        {
        }
        #endregion

        #region Update and draw
        public override void Update(GameTime time)
        {
            Update(time, Parent != null ? Parent.TransformModel : HostTransformModel, EmptyModelCollection);
        }

        /// <summary>Updates the node under the given parent transform, with no custom models.</summary>
        public void Update(GameTime time, TransformModel transformModel)
        {
            Update(time, transformModel, EmptyModelCollection);
        }

        /// <summary>Works out the node's world transform from its parent's (transformModel, null for a root).</summary>
        public virtual void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            TransformModel.CalculateWorldParams(transformModel);
        }

        /// <summary>
        /// Whether the node's last drawing interrupted the frame's batch (the batch was flushed to change states); a bare
        /// node draws nothing of its own, so never does.
        /// </summary>
        public virtual bool IsInterruptBatch
        {
            get { return false; }
        }

        /// <summary>Draws the node into the frame's batch; a bare node has nothing of its own to draw.</summary>
        public virtual void Draw(RenderContext renderContext)
        {
        }

        /// <summary>As a game component (a tree's root), the node draws its tree in each frame.</summary>
        public void Draw(GameTime time, SpriteBatchManager manager)
        {
            Draw(new RenderContext(manager));
        }

        // The nodes' textures and fonts come from their content managers when they are built, not at the game's graphics load.
        void IDrawable.LoadGfxContent()
        {
        }

        void IDrawable.UnloadGfxContent()
        {
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ownedObjects != null)
            {
                var owned = _ownedObjects.ToArray();
                _ownedObjects = null;
                for (int i = 0; i < owned.Length; i++)
                    owned[i].Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
