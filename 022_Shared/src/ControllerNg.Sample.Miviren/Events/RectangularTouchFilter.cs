/*
 * Checks touch events against screen rectangles that are fixed when the filter is built. The
 * rectangles are passed in directly, or computed from widget nodes by mapping each node's
 * touchable area or bounding size through its parent's transform. When a touch lands inside a
 * rectangle, FilterEvent raises TouchInsideAllowedAreas and returns false. A touch outside all of
 * them raises TouchOutsideAllowedAreas and, only in Exclusive mode, is accepted and returns true.
 * Events that aren't touch events always return false.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.DebugArea;
using SYDENOR.Common.Logging;
using XLog;

namespace SYDENOR.Common
{
    public class RectangularTouchFilter : AbstractEventFilter
    {
        /// <summary>
        /// Has the same parameters as the node-based constructor.
        /// </summary>
        public delegate RectangularTouchFilter Factory(Mode mode, string name = null, ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] objects);
        
        /// <summary>
        /// There are only two distinct values: Original, MakeInside and AllowOnly are aliases of
        /// TouchArea and select the touchable-area branch in OnSelector.
        /// </summary>
        public enum Mode
        {
            TouchArea = 0,
            Size = 1,
            Original = TouchArea,
            MakeInside = TouchArea,
            AllowOnly = TouchArea
        }

        /// <summary>
        /// Shared by all instances and incremented only by the node-based constructor, where it
        /// supplies names for unnamed filters.
        /// </summary>
        private static int _instanceCounter;
        private readonly Rectangle[] _rects;

        private readonly string _name;
        private readonly ExclusivityState _exclusive;
        private readonly DebugAreaDrawer _debugAreaDrawer;

        /// <summary>
        /// Both events start with empty handlers so FilterEvent can invoke them without null
        /// checks.
        /// </summary>
        public event Action TouchOutsideAllowedAreas = () => { };
        public event Action<Event> TouchInsideAllowedAreas = (_) => { };
        
        private static readonly Logger Log = LogManager.Default.GetLogger("RectangularTouchFilter");
        
        public RectangularTouchFilter(Mode mode, string name, ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] objects)
        {
            _instanceCounter++;
            // With no name given, the third node-based filter created is named "0003".
            _name = name ?? _instanceCounter.ToString("D4");
            _exclusive = exclusive;
            // Each object is cast to WidgetNode, so a node of any other type throws
            // InvalidCastException.
            _rects = objects.Select(o => OnSelector((WidgetNode)o, mode)).ToArray();
            // The Game comes from the first node, so with no nodes the drawer stays null.
            if (objects.Length > 0)
            {
                _debugAreaDrawer = CreateDebugAreaDrawer(objects[0].Game, _rects);
            }
        }

        public RectangularTouchFilter(Game game, ExclusivityState exclusive = ExclusivityState.NonExclusive, params Rectangle[] rects)
        {
            _rects = rects;
            _exclusive = exclusive;
            _debugAreaDrawer = CreateDebugAreaDrawer(game, _rects);
        }

        /// <summary>
        /// This overload leaves _exclusive at its default enum value and _name null, so its log
        /// line shows an empty name.
        /// </summary>
        public RectangularTouchFilter(Game game, params Rectangle[] rects)
        {
            _rects = rects;
            _debugAreaDrawer = CreateDebugAreaDrawer(game, _rects);
        }

        private static DebugAreaDrawer CreateDebugAreaDrawer(Game game, Rectangle[] rects)
        {
            return new DebugAreaDrawer(game);
        }

        /// <summary>
        /// The top-left corner is position minus origin (plus the touchable area's offset in
        /// TouchArea mode), mapped through the parent transform. The far corner adds the area's
        /// size scaled by the node's own scale. Example with an identity parent, position (100,50),
        /// origin (10,10), touchable area at (5,5) of size 20x30 and scale 2: the corners are
        /// (95,45) and (135,105), giving a 40x60 rectangle.
        /// </summary>
        private Rectangle OnSelector(WidgetNode node, Mode mode)
        {
            var parentTransform = node.Parent.CalculateTransformModel();
            Vector2D leftTop, change;
            if (mode == Mode.TouchArea)
            {
                var vectorBefore = node.TransformModel.Position - node.TransformModel.Origin + node.TouchableArea.Position();
                leftTop = parentTransform.TransformVector(ref vectorBefore);

                var vectorAfter = new Vector2D(node.TouchableArea.Width, node.TouchableArea.Height) * node.TransformModel.Scale
                  + vectorBefore;
                var rightDown = parentTransform.TransformVector(ref vectorAfter);
                change = rightDown - leftTop;
            }
            else
            {
                var vectorAfter = node.TransformModel.Position - node.TransformModel.Origin;
                leftTop = parentTransform.TransformVector(ref vectorAfter);

                var vectorBefore = new Vector2D(node.BoundingRect.Width, node.BoundingRect.Height) * node.TransformModel.Scale
                    + vectorAfter;
                var rightDown = parentTransform.TransformVector(ref vectorBefore);
                change = rightDown - leftTop;
            }
            // The int casts truncate any fractional width or height.
            return new Rectangle(leftTop, new Size((int)change.X, (int)change.Y));
        }

        public override bool FilterEvent(IEventListener listener, Event e)
        {
            var touchEvent = e as TouchEvent;
            if (touchEvent != null)
            {
                // The first rectangle containing the touch wins and the remaining rectangles are
                // not tested.
                foreach (var rectangle in _rects)
                {
                    if (rectangle.Contains(touchEvent.Touch.Location))
                    {
                        TouchInsideAllowedAreas(e);
                        return false;
                    }
                }
                Log.Debug(LogCategory.UiEngine, $"TouchOutsideAllowedAreas invoked in {_name}");
                TouchOutsideAllowedAreas();
                // Only Exclusive accepts the event and returns true; NonExclusive and any other
                // value return false, so outside touches are only reported.
                switch (_exclusive)
                {
                    case ExclusivityState.NonExclusive:
                        return false;
                    case ExclusivityState.Exclusive:
                        e.Accept();
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }


    }

}
