/*
 * Base of the V3 node tree. A node is a game component with a parent container, a transform model,
 * a bounding rectangle, a draw order and event filters, and it can be searched, transformed,
 * updated, drawn and sent events. ContainerNode sets the Parent links; children come from the
 * virtual Children list, which is empty here. World transforms are computed on demand by walking
 * up to the root, while Update pushes the parent transform down. Conversions to and from
 * SceneObject let a node and a scene object be used in each other's place, and disposal also
 * disposes the objects the node was given ownership of.
 */
using System;
using System.Collections.Generic;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Scene.V3.Layout;

namespace Evtero.Scene.V3
{
    public class AbstractNode : GameComponent, IEventListener, IDrawable
    {
        protected static readonly AbstractModel[] EmptyModelCollection = new AbstractModel[0];
        /// <summary>
        /// A shared empty list returned by leaf nodes, so reading Children allocates nothing.
        /// </summary>
        private static readonly IReadOnlyList<AbstractNode> NoChildren = new AbstractNode[0];

        private readonly List<IEventFilter> _eventFilters = new List<IEventFilter>();
        /// <summary>
        /// Created on the first AddOwnership of a disposable; null while nothing is owned or after
        /// disposal.
        /// </summary>
        private List<IDisposable> _ownedObjects;
        private LayoutElement _layoutElement;
        private int _drawOrder;
        private bool _hidden;

        public AbstractNode(Game game) : base(game)
        {
            TransformModel = new TransformModel { Owner = this };
        }

        /// <summary>
        /// ContainerNode sets this when adding and clears it when removing; it is null for a root
        /// or detached node.
        /// </summary>
        public ContainerNode Parent { get; internal set; }

        /// <summary>
        /// Follows Parent links to the top; a detached node is its own root.
        /// </summary>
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

        /// <summary>
        /// Serves as the parent transform whenever Parent is null, both in world-parameter
        /// calculation and in the parameterless Update.
        /// </summary>
        internal TransformModel HostTransformModel { get; set; }

        public virtual Rectangle BoundingRect { get; set; }

        public LayoutElement LayoutElement
        {
            // Created on first read and reused after that.
            get { return _layoutElement ?? (_layoutElement = new LayoutElement(this)); }
        }

        public int DrawOrder
        {
            get { return _drawOrder; }
            // An unchanged value returns early; any other value makes the parent re-sort this
            // child so its list stays ordered by draw order.
            set
            {
                if (_drawOrder == value)
                    return;
                _drawOrder = value;
                if (Parent != null)
                    Parent.OnChildDrawOrderChanged(this);
            }
        }

        /// <summary>
        /// Hidden and Visible share one flag, so setting either one changes the other.
        /// </summary>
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

        /// <summary>
        /// An inactive node ignores SendEvent, and ContainerNode.Update skips it.
        /// </summary>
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

        /// <summary>
        /// Wraps the scene object with SceneObjectNode.AsNode.
        /// </summary>
        public static explicit operator AbstractNode(SceneObject sceneObject)
        {
            return SceneObjectNode.AsNode(sceneObject);
        }

        /// <summary>
        /// Objects that are not IDisposable come back unchanged and are not tracked; adding the
        /// same object twice tracks it twice.
        /// </summary>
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

        /// <summary>
        /// List.Remove drops one tracked entry, so an object added twice stays owned once.
        /// </summary>
        public T RemoveOwnership<T>(T obj)
        {
            var disposable = obj as IDisposable;
            if (disposable != null && _ownedObjects != null)
                _ownedObjects.Remove(disposable);
            return obj;
        }

        /// <summary>
        /// Checked in order: a SceneObjectNode returns the scene object it hosts, a SoundPlayerNode
        /// is cast to BaseSoundSceneObject, and any other node gets NodeSceneObject.For.
        /// </summary>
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
        /// <summary>
        /// Depth-first pre-order: checks this node first, then each child's whole subtree in
        /// Children order, and returns the first match or null.
        /// </summary>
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

        /// <summary>
        /// Adds every match in the subtree, this node included, in pre-order; several nodes sharing
        /// an id are all added.
        /// </summary>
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

        /// <summary>
        /// Collects this node and all descendants assignable to T, in pre-order.
        /// </summary>
        public void FindByType<T>(ICollection<T> collection) where T : class
        {
            if (this is T)
                collection.Add(this as T);
            var children = Children;
            for (int i = 0; i < children.Count; i++)
                children[i].FindByType(collection);
        }

        /// <summary>
        /// Breadth-first: every node at one depth is checked before the next depth, so a shallow
        /// match wins over a deeper one even if it comes later in child order.
        /// </summary>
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

        /// <summary>
        /// Uses depth-first FindById for each numbered id and stops at the first index with no
        /// match.
        /// </summary>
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
        /// <summary>
        /// Recurses to the root first so each ancestor's world values are current before this node
        /// combines with them; every call recomputes the whole chain.
        /// </summary>
        private void CalculateWorldParams()
        {
            if (Parent != null)
                Parent.CalculateWorldParams();
            TransformModel.CalculateWorldParams(Parent != null ? Parent.TransformModel : HostTransformModel);
        }

        public Vector2D CalculateLocalToWorld(Vector2D local)
        {
            CalculateWorldParams();
            return TransformModel.TransformVector(local);
        }

        public Vector2D CalculateWorldToLocal(Vector2D world)
        {
            CalculateWorldParams();
            return TransformModel.InvertTransformVector(world);
        }

        public TransformModel CalculateTransformModel()
        {
            CalculateWorldParams();
            return TransformModel;
        }

        /// <summary>
        /// Computes into the given model instead of this node's own, against the parent's freshly
        /// computed transform; this node's TransformModel is left as it was.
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

        /// <summary>
        /// Multiplies the stored local scales of ancestors only, not this node; for example, a
        /// parent at (2,1) under a grandparent at (0.5,3) gives (1,3).
        /// </summary>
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

        public bool IsInPoint(Point point)
        {
            return IsInPoint(point, BoundingRect);
        }

        /// <summary>
        /// Maps the point into local space, then tests the left and top edges inclusively and the
        /// right and bottom edges exclusively; for a rect at 0,0 of size 10x10, x=0 is inside and
        /// x=10 is not.
        /// </summary>
        public virtual bool IsInPoint(Point point, Rectangle localRect)
        {
            var p = CalculateWorldToLocal(new Vector2D(point.X, point.Y));
            return p.X >= localRect.X && p.X < localRect.X + localRect.Width
                && p.Y >= localRect.Y && p.Y < localRect.Y + localRect.Height;
        }

        #endregion

        #region Events
        /// <summary>
        /// Does nothing when the node is blocked, hidden or inactive. Filters run in order, and any
        /// that returns true stops the event before the children and DispatchEvent. Children are
        /// tried from last to first, which in a ContainerNode means highest draw order first, and
        /// the first child that accepts ends propagation. DispatchEvent runs only when no child
        /// accepted.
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
        /// <summary>
        /// Uses the parent's transform, or the host transform for a node with no parent, and passes
        /// no custom models.
        /// </summary>
        public override void Update(GameTime time)
        {
            Update(time, Parent != null ? Parent.TransformModel : HostTransformModel, EmptyModelCollection);
        }

        public void Update(GameTime time, TransformModel transformModel)
        {
            Update(time, transformModel, EmptyModelCollection);
        }

        /// <summary>
        /// The base only refreshes this node's world transform from the given parent transform;
        /// overrides that call base keep it current.
        /// </summary>
        public virtual void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            TransformModel.CalculateWorldParams(transformModel);
        }

        public virtual bool IsInterruptBatch
        {
            get { return false; }
        }

        public virtual void Draw(RenderContext renderContext)
        {
        }

        /// <summary>
        /// Wraps the sprite batch manager in a new RenderContext; the GameTime is not used.
        /// </summary>
        public void Draw(GameTime time, SpriteBatchManager manager)
        {
            Draw(new RenderContext(manager));
        }

        void IDrawable.LoadGfxContent()
        {
        }

        void IDrawable.UnloadGfxContent()
        {
        }
        #endregion

        /// <summary>
        /// The list is copied and set to null before disposing, so an owned object that calls
        /// RemoveOwnership while it is being disposed finds nothing to remove; owned objects are
        /// disposed only when disposing is true.
        /// </summary>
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
