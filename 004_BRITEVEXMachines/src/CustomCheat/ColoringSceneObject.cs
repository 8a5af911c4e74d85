/*
 * Scene object that fills its rectangle with the current Color. Color is public and can be changed
 * at any time; DefaultColor restores the color passed to the constructor.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    public class ColoringSceneObject : SceneObject
    {
        public Color Color;
        
        private readonly Color _defaultColor;

        public ColoringSceneObject(Game game, Color color, RectangleF rectangle) : base(game, null)
        {
            // Width and height are cast to int, so a width of 10.7 becomes 10, while the position
            // keeps its fractional values.
            model.Size = new Size((int)rectangle.Width, (int)rectangle.Height);
            model.Position = new Vector2D(rectangle.X, rectangle.Y);
            
            _defaultColor = color;
            Color = color;
        }

        #region Overrides

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            var worldPosition = model.WorldPosition;
            // Pushes a copy of the current states and pops it after drawing, so the manager's
            // state stack ends the call at the same depth.
            var states = manager.PeekStates();
            manager.PushStates(states);

            manager.Draw(null,
                new RectangleF(worldPosition.X, worldPosition.Y, model.Size.Width, model.Size.Height),
                Rectangle.Empty, Color);

            manager.PopStates();

            return true;
        }
        
        #endregion
        
        public void DefaultColor()
        {
            Color = _defaultColor;
        }
    }
}
