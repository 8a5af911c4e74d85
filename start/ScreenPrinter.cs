/*
 * Lists what the game currently shows as an indented tree of text lines. Visible walks the game's
 * top-level components depth first. Wrappers that pair a scene object with a node are looked
 * through without adding a level. Every other visible component becomes one Shown entry with its
 * type, id, any Text and its world-space bounds. Children of nodes and complex components follow
 * one level deeper. A set of visited components stops repeats and cycles, and Print joins the
 * entries one per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Evtero;
using Evtero.Components;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Renvatra.Start
{
    public class ScreenPrinter
    {
        public class Shown
        {
            public int Depth;
            public string Type;
            public string Name;
            public string Text;
            public RectangleF Bounds;

            /// <summary>
            /// Depth 1, name Play, type Button, text "Go" and bounds (10.4, 20, 100, 40) print as '
            /// Play &lt;Button&gt; "Go" [10,20 100x40]'. A missing name prints '-', and newlines in
            /// the text are escaped so each entry stays on one line.
            /// </summary>
            public override string ToString()
            {
                var line = new StringBuilder(new string(' ', Depth * 2));
                line.Append(string.IsNullOrEmpty(Name) ? "-" : Name).Append(" <").Append(Type).Append('>');
                if (!string.IsNullOrEmpty(Text))
                {
                    line.Append(" \"").Append(Text.Replace("\n", "\\n")).Append('"');
                }
                // Empty bounds, which BoundsOf gives for components without geometry or when
                // reading it fails, are left out.
                if (Bounds.Width > 0 || Bounds.Height > 0)
                {
                    line.AppendFormat(" [{0:0},{1:0} {2:0}x{3:0}]", Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                }
                return line.ToString();
            }
        }

        private readonly Game _game;

        public ScreenPrinter(Game game)
        {
            _game = game;
        }

        public List<Shown> Visible()
        {
            var shown = new List<Shown>();
            if (_game == null)
            {
                return shown;
            }
            // Reference identity is used, so components that override Equals are still kept apart.
            // ToArray below snapshots each collection, so the walk is not disturbed if the
            // collection changes while it runs.
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (var component in _game.Components.All.ToArray())
            {
                Walk(component, 0, shown, seen);
            }
            return shown;
        }

        public string Print()
        {
            var all = Visible();
            return all.Count == 0 ? "(nothing shown)" : string.Join(Environment.NewLine, all);
        }

        private static void Walk(GameComponent component, int depth, List<Shown> shown, HashSet<object> seen)
        {
            // A hidden, invisible or disposed component prunes its whole subtree. A component met
            // again is skipped, so the first path that reaches it decides its depth.
            if (component == null || !seen.Add(component) || component.IsDisposed || !component.Visible || component.Hidden)
            {
                return;
            }
            // These wrappers are not listed themselves. The scene object, or the node and the
            // wrapper's own components, are walked at the wrapper's depth in their place.
            var sceneObjectNode = component as SceneObjectNode;
            if (sceneObjectNode != null)
            {
                Walk(sceneObjectNode.SceneObject, depth, shown, seen);
                return;
            }
            var nodeSceneObject = component as NodeSceneObject;
            if (nodeSceneObject != null)
            {
                Walk(nodeSceneObject.Node, depth, shown, seen);
                foreach (var child in nodeSceneObject.Components.All.ToArray())
                {
                    Walk(child, depth, shown, seen);
                }
                return;
            }

            shown.Add(new Shown
            {
                Depth = depth,
                Type = component.GetType().Name,
                Name = component.Id == null ? null : component.Id.ToString(),
                Text = TextOf(component),
                Bounds = BoundsOf(component),
            });

            // A component that is both a node and a complex component gets both lists of children,
            // one level deeper.
            var node = component as AbstractNode;
            if (node != null)
            {
                foreach (var child in node.Children.ToArray())
                {
                    Walk(child, depth + 1, shown, seen);
                }
            }
            var complex = component as ComplexGameComponent;
            if (complex != null)
            {
                foreach (var child in complex.Components.All.ToArray())
                {
                    Walk(child, depth + 1, shown, seen);
                }
            }
        }

        /// <summary>
        /// Looks up a public instance string property named Text by reflection, so any component
        /// type that has one shows its text. A Text of another type is not found, and a getter that
        /// throws gives null.
        /// </summary>
        private static string TextOf(GameComponent component)
        {
            var property = component.GetType().GetProperty("Text", BindingFlags.Instance | BindingFlags.Public, null, typeof(string), Type.EmptyTypes, null);
            if (property == null)
            {
                return null;
            }
            try
            {
                return (string)property.GetValue(component);
            }
            catch (TargetInvocationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the four corners of the local rectangle into world space and returns the
        /// axis-aligned box around them, so rotated or scaled components still get a box that
        /// contains them. Any exception gives an empty rectangle.
        /// </summary>
        private static RectangleF BoundsOf(GameComponent component)
        {
            try
            {
                var node = component as AbstractNode;
                if (node != null)
                {
                    var rect = node.BoundingRect;
                    return Around(new[]
                    {
                        node.CalculateLocalToWorld(new Vector2D(rect.X, rect.Y)),
                        node.CalculateLocalToWorld(new Vector2D(rect.X + rect.Width, rect.Y)),
                        node.CalculateLocalToWorld(new Vector2D(rect.X, rect.Y + rect.Height)),
                        node.CalculateLocalToWorld(new Vector2D(rect.X + rect.Width, rect.Y + rect.Height)),
                    });
                }
                var sceneObject = component as SceneObject;
                if (sceneObject != null && sceneObject.Model != null)
                {
                    var model = sceneObject.Model;
                    float w = model.Size.Width, h = model.Size.Height;
                    return Around(new[] { World(model, 0, 0), World(model, w, 0), World(model, 0, h), World(model, w, h) });
                }
            }
            catch (Exception)
            {
            }
            return new RectangleF();
        }

        /// <summary>
        /// Shifts the corner by Origin, applies WorldTransform, then adds WorldPosition. With
        /// Origin (50,50), an identity transform and WorldPosition (200,100), corner (0,0) becomes
        /// (-50,-50) and then (150,50).
        /// </summary>
        private static Vector2D World(SceneObjectModel model, float x, float y)
        {
            var local = new Vector2D(x - model.Origin.X, y - model.Origin.Y);
            var transform = model.WorldTransform;
            Vector2D world;
            Matrix2D.Multiply(ref transform, ref local, out world);
            return new Vector2D(world.X + model.WorldPosition.X, world.Y + model.WorldPosition.Y);
        }

        /// <summary>
        /// Corners (10,5), (30,5), (10,25) and (30,25) give x 10, y 5, size 20x20.
        /// </summary>
        private static RectangleF Around(Vector2D[] corners)
        {
            float left = corners.Min(c => c.X), top = corners.Min(c => c.Y);
            return new RectangleF(left, top, corners.Max(c => c.X) - left, corners.Max(c => c.Y) - top);
        }
    }
}
