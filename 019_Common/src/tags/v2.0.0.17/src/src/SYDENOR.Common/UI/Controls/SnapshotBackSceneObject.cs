/*
 * Shows a stack of views in which only the newest one stays live, while every older one is drawn
 * through a render target shown as a texture behind it. The constructor builds a fixed tree under
 * _root: the render target at draw order 0, a texture at 1 and a container for the live view at 2.
 * AddView moves the live view into the render target before placing the new one. RemoveView
 * reverses this, bringing back the most recently pushed view. Other children added directly to
 * this object are lifted above _root in draw order and get their own order back when removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;
using XLog;
using BRITEVEX.Shared.Logging;



namespace SYDENOR.Common.UI.Controls
{
    public class SnapshotBackSceneObject : SceneObject
    {
        #region Constructors

        public SnapshotBackSceneObject(Game game, Rectangle coordinateSystem) : base(game)
        {
            _rootDrawOrder = new Stack<int>();
            _childrenDrawOrder = new Dictionary<IDrawable, int>();

            _root = new SceneObject(game);
            // _root must be assigned before this call, since OnComponentAdded compares against it
            // to skip draw-order handling.
            AddChild(_root);

            _rtso = new SnapshotRenderTargetSceneObject(game, null)
            {
                DrawOrder = 0,
                CoordinateSystem = coordinateSystem,
                Width = coordinateSystem.Width,
                Height = coordinateSystem.Height,
            };
            _root.AddChild(_rtso);

            _tso = new TextureSceneObject(game, null) { DrawOrder = 1 };
            // Places the texture at the coordinate system's top-left corner, the same rectangle
            // the render target uses.
            _tso.Model.Position = new Vector2D(coordinateSystem.Left, coordinateSystem.Top);
            // The texture stays hidden until a view has been pushed into the render target.
            _tso.Visible = _tso.Active = false;
            _root.AddChild(_tso);

            _lastContainer = new SceneObject(game) { DrawOrder = 2 };
            _root.AddChild(_lastContainer);

            _tso[0] = _rtso;

            // DeviceReady is subscribed through WeakEventHandler.Make. It is given the device,
            // this instance, a handler that reactivates the render target, and a callback that
            // detaches from DeviceReady.
            game.Platform.GraphicsDevice.DeviceReady += WeakEventHandler.Make<IGraphicsDevice, SnapshotBackSceneObject>(
                game.Platform.GraphicsDevice,
                this,
                (c) => c.OnGraphicsDeviceReady(),
                (s, e) => s.DeviceReady -= e
                );
        }

        #endregion

        #region ComplexGameComponent Overrides

        protected override void OnComponentAdded(GameComponent component)
        {
            base.OnComponentAdded(component);
            // Ignore the root node.
            if (component == _root) return;

            Log.Info(LogCategory.UiEngine, $"{Id}: Component Added (GameComponent component = {component.GetType().FullName})");

            var drawable = component as IDrawable;
            if (drawable != null)
            {
                _childrenDrawOrder[drawable] = drawable.DrawOrder;
                // Each directly added drawable is lifted above everything handed out so far, and
                // its own order is saved for restoring: starting from 0, children A and then B get
                // 1 and 2.
                drawable.DrawOrder = ++_maxDrawOrder;
            }
        }

        protected override void OnComponentRemoved(GameComponent component, ComponentRemoveMode mode)
        {
            base.OnComponentRemoved(component, mode);
            // Ignore root node.
            if (component == _root) return;

            Log.Info(LogCategory.UiEngine | LogCategory.Delete,
                     $"{Id}: Component Removed (GameComponent component = {component.GetType().FullName}, ComponentRemoveMode mode = {mode})");
            
            var drawable = component as IDrawable;
            // ReSharper disable once InvertIf
            if (drawable != null && _childrenDrawOrder.ContainsKey(drawable))
            {
                // Restores the order saved on add; drawables never recorded keep their current
                // order.
                drawable.DrawOrder = _childrenDrawOrder[drawable];
                _childrenDrawOrder.Remove(drawable);
            }

            // When only _root remains, the counter falls back to _root's draw order, so later
            // children start just above it.
            if (Components.All.Count == 1) _maxDrawOrder = _root.DrawOrder;
        }

        private void OnGraphicsDeviceReady()
        {
            // Reactivating the render target makes it update once more after the device becomes
            // ready.
            _rtso.Active = true;
        }

        #endregion

        #region Additional Methods

        public void AddView(SceneObject child, int requestId = -1)
        {
            if (_last != null)
            {
                Log.Info(LogCategory.UiEngine, $"{Id}: AddView[{requestId}]: child is {child.GetType().FullName}, _last is {_last.GetType().FullName}");

                // The live view leaves its container and joins the render target, whose
                // OnComponentAdded activates it for one update. The texture is then shown behind
                // the new view.
                _lastContainer.RemoveChild(_last, ComponentRemoveMode.BreakLinks);
                _rtso.AddChild(_last);
                _tso.Visible = _tso.Active = true;

                // _root's current order is saved for RemoveView to pop, and _root is raised above
                // other direct children only when such children exist.
                _rootDrawOrder.Push(_root.DrawOrder);
                if (Components.All.Count > 1) _root.DrawOrder = ++_maxDrawOrder;
            }
            else
            {
                Log.Info(LogCategory.UiEngine, $"{Id}: AddView[{requestId}]: child is {child.GetType().FullName}, _last is null");
            }

            // The new view always becomes the live one, whether or not an older view existed.
            _last = child;
            _lastContainer.AddChild(_last);
        }

        public void RemoveView(SceneObject child, ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            RemoveView(child, -1, mode);
        }

        public void RemoveView(SceneObject child, int requestId, ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            Log.Info(LogCategory.UiEngine | LogCategory.Delete,
                     $"{Id}: RemoveView[{requestId}]: child is {child.GetType().FullName}");

            // Removing while no view is live only logs a warning and changes nothing.
            if (_last == null)
            {
                Log.Warn(LogCategory.UiEngine | LogCategory.Delete, $"{Id}: RemoveView[{requestId}]: _last == null");
                return;
            }

            if (_last != child)
            {
                Log.Error(LogCategory.UiEngine | LogCategory.Delete,
                          $"{Id}: RemoveView[{requestId}]: only last child can be removed! _last is {_last.GetType().FullName}, child is {child.GetType().FullName}");

                // A view that is not the live one can still be removed if it sits in the render
                // target; otherwise InvalidOperationException is thrown. This path leaves _last
                // and the saved draw orders as they are.
                var theChild = _rtso.Components.All.FirstOrDefault(c => c == child) as SceneObject;
                if (theChild == null) throw new InvalidOperationException($"{Id}: RemoveView[{requestId}]: Only last child can be removed. _last is {_last.GetType().FullName}, child is {child.GetType().FullName}. Tried to remove not last child, but it was not found");

                Log.Error($"{Id}: RemoveView[{requestId}]: removing not last child {child.GetType().FullName}, _last is still {_last.GetType().FullName}",
                          (Exception)null);

                _rtso.RemoveChild(theChild, mode);
                // The texture stays visible only while the render target still holds views.
                _tso.Visible = _tso.Active = _rtso.Components.All.Count > 0;
                return;
            }

            _lastContainer.RemoveChild(_last, mode);
            if (_rtso.Components.All.Count > 0)
            {
                // The most recently pushed view is the render target's last component. It is taken
                // back out, _root's saved draw order is popped, and that view becomes live again
                // in the container.
                var prevLast = _rtso.Components.All[_rtso.Components.All.Count - 1];
                _rtso.RemoveChild(prevLast);
                _tso.Visible = _tso.Active = _rtso.Components.All.Count > 0;

                _root.DrawOrder = _rootDrawOrder.Pop();
                if (Components.All.Count == 1) _maxDrawOrder = _root.DrawOrder;

                _last = (SceneObject)prevLast;
                _lastContainer.AddChild(_last);
                Log.Info(LogCategory.UiEngine | LogCategory.Delete,
                         $"{Id}: RemoveView[{requestId}]: child removed, new last is {_last.GetType().FullName}");
            }
            else
            {
                // No older view remains, so the next AddView has nothing to move into the render
                // target.
                _last = null;
                Log.Info(LogCategory.UiEngine | LogCategory.Delete,
                         $"{Id}: RemoveView[{requestId}]: child removed, new last is null");
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) Log.Info(LogCategory.UiEngine | LogCategory.Dispose, $"{Id}: Disposing...");
            base.Dispose(disposing);
        }

        #region Inner Types

        /// <summary>
        /// Render target that stays active only from a change to its children, or an outside
        /// activation, until its next UpdateSelf, so it is updated once per change.
        /// </summary>
        private class SnapshotRenderTargetSceneObject : RenderTargetSceneObject
        {
            public SnapshotRenderTargetSceneObject(Game game, Evtero.Content.IContentManager manager) : base(game, manager)
            {
                Active = false;
            }

            protected override void OnComponentAdded(GameComponent component)
            {
                base.OnComponentAdded(component);
                Active = true;
            }

            protected override void OnComponentRemoved(GameComponent component, ComponentRemoveMode mode)
            {
                base.OnComponentRemoved(component, mode);
                Active = true;
            }

            protected override void UpdateSelf(GameTime time)
            {
                base.UpdateSelf(time);
                // Deactivates after the base update runs, so it stays inactive until the next add,
                // remove or device-ready activation.
                Active = false;
            }
        }

        #endregion

        #region Fields

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SnapshotBackSceneObject));

        private readonly SceneObject _root;
        private readonly SnapshotRenderTargetSceneObject _rtso;
        private readonly TextureSceneObject _tso;
        private readonly SceneObject _lastContainer;
        private SceneObject _last;
        /// <summary>
        /// Holds one entry per view moved into the render target: _root's draw order from before
        /// that push.
        /// </summary>
        private readonly Stack<int> _rootDrawOrder;
        /// <summary>
        /// Original draw orders of directly added drawables, restored and dropped when each is
        /// removed.
        /// </summary>
        private readonly Dictionary<IDrawable, int> _childrenDrawOrder; 
        /// <summary>
        /// Highest draw order handed out so far; it starts at 0 and resets to _root's order when
        /// only _root remains.
        /// </summary>
        private int _maxDrawOrder;

        #endregion
    }
}
