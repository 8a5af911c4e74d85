/*
 * Draws rectangle outlines as DebugLineNode components on the game and removes them again. Every
 * public method carries [Conditional("DEBUG_AREA")], so calls to them are compiled away unless
 * that symbol is defined where they are made.
 */
using System.Linq;
using System.Diagnostics;
using Evtero;
using Evtero.Components;
using Evtero.Debug;
using XLog;

namespace SYDENOR.Common.DebugArea
{
    public class DebugAreaDrawer
    {
        private readonly Game _game;
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(DebugAreaDrawer));

        public DebugAreaDrawer(Game game)
        {
            _game = game;
        }

        [Conditional("DEBUG_AREA")]
        public void Add(Rectangle rectangle, Color color)
        {
            // Four lines trace the edges in order: down the left side from Position(), across the
            // bottom, up the right side, then back along the top. For example, X=10, Y=20, W=30,
            // H=40 passes through (10,60), (40,60) and (40,20).
            var line1 = new DebugLineNode(_game, rectangle.Position(), new Vector2D(rectangle.X, rectangle.Y + rectangle.Height), color);
            _game.AddComponent(line1);

            var line2 = new DebugLineNode(_game, new Vector2D(rectangle.X, rectangle.Y + rectangle.Height), 
                new Vector2D(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height), color);
            _game.AddComponent(line2);

            var line3 = new DebugLineNode(_game, new Vector2D(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height), 
                new Vector2D(rectangle.X + rectangle.Width, rectangle.Y), color);
            _game.AddComponent(line3);

            var line4 = new DebugLineNode(_game, new Vector2D(rectangle.X + rectangle.Width, rectangle.Y),
                rectangle.Position(), color);
            _game.AddComponent(line4);
        }

        [Conditional("DEBUG_AREA")]
        public void AddRange(Rectangle[] rectangles, Color color)
        {
            foreach (var rec in rectangles)
            {
            }
        }

        [Conditional("DEBUG_AREA")]
        public void Clear()
        {
            // ToList takes a snapshot first, so removing children does not change the sequence
            // being enumerated; every DebugLineNode on the game is removed, not just those this
            // drawer added.
            foreach (var child in _game.Children.Where(c => c is DebugLineNode).ToList())
                _game.RemoveComponent(child, ComponentRemoveMode.Dispose);
        }

        [Conditional("DEBUG_AREA")]
        public void Remove(DebugLineNode sceneObject)
        {
            try
            {
                _game.RemoveComponent(sceneObject, ComponentRemoveMode.Dispose);
            }
            catch (System.Exception ex)
            {
                Log.Error("Failed to remove debug area", ex);
            }
        }
    }
}
