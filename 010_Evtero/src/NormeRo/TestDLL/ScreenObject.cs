/*
 * Pins a scene object's world position to an edge or the middle of the graphics device's
 * coordinate rectangle, chosen per axis by its model's alignment. The rectangle's X, Y, width and
 * height are read once, in the constructor.
 */
namespace Evtero.Scene
{
    public class ScreenObject : SceneObject
    {
        readonly private int _x;
        readonly private int _y;
        readonly private int _w;
        readonly private int _h;

        public ScreenObject(Game game, Content.IContentManager manager)
            : base(game, manager)
        {
            _x = Game.Platform.GraphicsDevice.CoordinateSystem.X;
            _y = Game.Platform.GraphicsDevice.CoordinateSystem.Y;
            _w = Game.Platform.GraphicsDevice.CoordinateSystem.Width;
            _h = Game.Platform.GraphicsDevice.CoordinateSystem.Height;
        }

        protected override void UpdateSelf(GameTime time)
        {
            // The base update runs first, so the assignments in StickToScreenEdge are the last
            // writes to worldPosition in this method.
            base.UpdateSelf(time);
            StickToScreenEdge();
        }

        private void StickToScreenEdge()
        {
            // Each axis is set from the captured rectangle; for example, X 0 and width 800 give
            // 400 for Center and 800 for Right. Any other alignment leaves that coordinate as it
            // was.
            switch (Model.VPositionAlignment)
            {
                case Graphics.VAlignment.Top:
                    Model.worldPosition.Y = _y;
                    break;
                case Graphics.VAlignment.Center:
                    Model.worldPosition.Y = _y + _h * 0.5f;
                    break;
                case Graphics.VAlignment.Bottom:
                    Model.worldPosition.Y = _y + _h;
                    break;
            }
            switch (Model.HPositionAlignment)
            {
                case Graphics.HAlignment.Left:
                    Model.worldPosition.X = _x;
                    break;
                case Graphics.HAlignment.Center:
                    Model.worldPosition.X = _x + _w * 0.5f;
                    break;
                case Graphics.HAlignment.Right:
                    Model.worldPosition.X = _x + _w;
                    break;
            }
        }
    }
}
