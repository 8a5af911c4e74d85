/*
 * Keeps a scene node centred in the screen's coordinate system and shrinks it uniformly when it
 * would not fit. It never grows the node past the scale it had when attached. AttachTo records
 * that scale, subscribes to coordinate-system changes and fits once. Activate and each change fit
 * again, and Dispose unsubscribes and drops the node, so later calls do nothing.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common.UI.Behaviors
{
    public class ScaleBehavior : ISceneBehavior
    {
        private readonly ScreenManager _screenManager;
        private AbstractNode _scene;
        private Vector2D _originalScale;

        public ScaleBehavior(ScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public void AttachTo(AbstractNode sceneObject)
        {
            _scene = sceneObject;
            _originalScale = _scene.TransformModel.Scale;
            _screenManager.CoordinateSystemChanged += OnCoordinateSystemChanged;
            Fit(_screenManager.CoordinateSystem);
        }

        public void Activate()
        {
            if (_scene != null)
            {
                Fit(_screenManager.CoordinateSystem);
            }
        }

        private void OnCoordinateSystemChanged(Rectangle coordinateSystem)
        {
            if (_scene != null)
            {
                Fit(coordinateSystem);
            }
        }

        private void Fit(Rectangle coordinateSystem)
        {
            var bounds = _scene.BoundingRect;
            // Empty or negative sizes skip the fit, which also avoids a division by zero.
            if (bounds.Width <= 0 || bounds.Height <= 0 || coordinateSystem.Width <= 0 || coordinateSystem.Height <= 0)
            {
                return;
            }

            // Example: a 1000x500 node at scale 1 in an 800x600 system gets min(1, 0.8, 1.2) =
            // 0.8. The result multiplies the recorded original scale, not the current one.
            var scale = Math.Min(1f, Math.Min(
                (float) coordinateSystem.Width / (bounds.Width * _originalScale.X),
                (float) coordinateSystem.Height / (bounds.Height * _originalScale.Y)));

            // Putting the origin at the node's centre lets the position below centre the node in
            // the system.
            _scene.TransformModel.Origin = new Vector2D(bounds.Width / 2f, bounds.Height / 2f);
            _scene.TransformModel.Position = new Vector2D(coordinateSystem.X + coordinateSystem.Width / 2f,
                coordinateSystem.Y + coordinateSystem.Height / 2f);
            _scene.TransformModel.Scale = new Vector2D(_originalScale.X * scale, _originalScale.Y * scale);
        }

        public void Dispose()
        {
            _screenManager.CoordinateSystemChanged -= OnCoordinateSystemChanged;
            _scene = null;
        }
    }
}
