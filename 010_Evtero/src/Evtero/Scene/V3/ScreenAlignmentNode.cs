using Evtero.Models;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A container that keeps itself at a side of the screen whatever the screen's shape: with a horizontal and/or
    /// vertical alignment set, each update moves it so that its position stands at that side (or the middle) of the
    /// current projection, Margin inwards from it; an axis left at None keeps the position the scene gave it.
    /// Scenes mark the screen's edges with such nodes (the scoreboard's left and right markers, the loading bar).
    /// </summary>
    public class ScreenAlignmentNode : ContainerNode
    {
        public enum Horizontal
        {
            None,
            Left,
            Center,
            Right
        }

        public enum Vertical
        {
            None,
            Top,
            Center,
            Bottom
        }

        public ScreenAlignmentNode(Game game)
            : base(game)
        {
        }

        public Horizontal HorizontalAlignment { get; set; }

        public Vertical VerticalAlignment { get; set; }

        /// <summary>The distance from the aligned side, inwards, in screen units.</summary>
        public Vector2D Margin { get; set; }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            if (HorizontalAlignment != Horizontal.None || VerticalAlignment != Vertical.None)
            {
                Align(transformModel);
            }

            base.Update(time, transformModel, customModels);
        }

        private void Align(TransformModel parent)
        {
            var screen = Game.GetCurrentProjection();
            var current = parent != null ? parent.TransformVector(TransformModel.Position) : TransformModel.Position;

            float x = current.X;
            switch (HorizontalAlignment)
            {
                case Horizontal.Left:
                    x = screen.X + Margin.X;
                    break;
                case Horizontal.Center:
                    x = screen.X + screen.Width / 2f + Margin.X;
                    break;
                case Horizontal.Right:
                    x = screen.X + screen.Width - Margin.X;
                    break;
            }

            float y = current.Y;
            switch (VerticalAlignment)
            {
                case Vertical.Top:
                    y = screen.Y + Margin.Y;
                    break;
                case Vertical.Center:
                    y = screen.Y + screen.Height / 2f + Margin.Y;
                    break;
                case Vertical.Bottom:
                    y = screen.Y + screen.Height - Margin.Y;
                    break;
            }

            var world = new Vector2D(x, y);
            TransformModel.Position = parent != null ? parent.InvertTransformVector(world) : world;
        }
    }
}
