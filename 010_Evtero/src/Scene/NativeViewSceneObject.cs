/*
 * Scene object that carries a native view, holds a reference on it through AddReference and
 * Release, and keeps the view's rectangle matched to the object's world bounds. Assigning a view
 * releases the previous one and initializes the new one if the object is already initialized.
 * Initialize and Deinitialize are forwarded to the view, and Dispose releases it.
 */
using Evtero.Content;

namespace Evtero.Scene
{
    public class NativeViewSceneObject : SceneObject
    {
        private INativeView _nativeView;

        public NativeViewSceneObject()
        {
        }

        public NativeViewSceneObject(Game game, IContentManager manager) : base(game, manager)
        {
        }

        public NativeViewSceneObject(Game game, IContentManager manager, INativeView view) : base(game, manager)
        {
            NativeView = view;
        }

        public INativeView NativeView
        {
            get { return _nativeView; }
            set
            {
                // The outgoing view is released but not deinitialized here.
                if (_nativeView != null) _nativeView.Release();
                _nativeView = value;
                if (_nativeView != null) _nativeView.AddReference();
                // Before initialization this is skipped, because Initialize will initialize the
                // view itself.
                if (_nativeView != null && IsInitialized)
                {
                    _nativeView.Initialize();
                }
            }
        }

        public override void Initialize()
        {
            if (_nativeView != null)
            {
                _nativeView.Initialize();
            }
            base.Initialize();
        }

        public override void Deinitialize()
        {
            if (_nativeView != null)
            {
                _nativeView.Deinitialize();
            }
            base.Deinitialize();
        }

        protected override void UpdateSelf(GameTime time)
        {
            base.UpdateSelf(time);
            // Runs after the base update and only when the General or Transform dirty flag is set,
            // so unchanged frames skip the rectangle work.
            if (_nativeView != null && (Model.Dirty & (SceneObjectModel.DirtyFlags.General |
                SceneObjectModel.DirtyFlags.Transform)) != 0)
            {
                RectangleF rect;
                RectangleF.BoundingRectangle(Model.worldPosition, Model.origin, Model.boundingRect, Model.worldTransform, out rect);
                _nativeView.SetRectangle(rect);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The view is released only when disposing is true; on the finalizer path it is left
            // untouched.
            base.Dispose(disposing);
            if (disposing && _nativeView != null)
            {
                _nativeView.Release();
                _nativeView = null;
            }
        }

    }
}
