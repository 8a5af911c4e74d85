/*
 * A black overlay with a circular hole, animated by CircleTransition changing Radius. CoveredRects
 * approximates the area outside the circle with axis-aligned rectangles, DrawSelf paints each one
 * with a 1x1 black texture, and hit testing accepts only points outside the hole.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Graphics;
using Evtero.Scene;

namespace Evtero.Ext.Scene.Transition
{
	public class TransitionSceneObject : SceneObject
	{
		private const int Strips = 48;

		public TransitionSceneObject(Game game, Vector2D position, Size size, float radius, Vector2D center)
			: base(game)
		{
			Model.Position = position;
			Model.Size = size;
			TouchableArea = new Rectangle(0, 0, size.Width, size.Height);
			Radius = radius;
			// Center is given in the same space as position and stored relative to it, which is
			// the local frame CoveredRects works in.
			Center = center - position;
		}

		public Vector2D Center { get; set; }

		public float Radius { get; set; }

		public Task CircleTransition(float radius, float duration)
		{
			var action = new InterpolateAction<float>()
				.WithParameters(duration, Radius, radius, (start, end, t) => start + (end - start) * t);
			action.ValueChange += value => Radius = value;
			return this.StartActionAsync(action);
		}

		public override bool IsInPoint(Point point, Rectangle localRect)
		{
			if (!base.IsInPoint(point, localRect))
				return false;
			var local = TransformWorldToLocal(new Vector2D(point)) - Center;
			// Points exactly on the circle's edge count as inside the hole and are not claimed.
			return local.X * local.X + local.Y * local.Y > Radius * Radius;
		}

		protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
		{
			var texture = RenderSupport.TextureManager.GetResource(new TextureDescription
			{
				Color = Color.Black,
				Size = new Size(1, 1),
				PremultipliedAlpha = true
			});
			var interrupt = false;
			foreach (var rect in CoveredRects())
			{
				var world = new RectangleF(Model.worldPosition.X, Model.worldPosition.Y, rect.Width, rect.Height);
				var offset = new Vector2D(rect.X, rect.Y);
				// The strip offset is passed through the world transform before it is added to the
				// world position, so the strips follow the object's transform.
				Matrix2D.Multiply(ref Model.worldTransform, ref offset, out offset);
				world.X += offset.X;
				world.Y += offset.Y;
				// The result is true if any strip's draw call reported a batch interrupt.
				interrupt |= manager.Draw(texture, world, Rectangle.Empty, Model.origin, Model.worldTransform, Color.White);
			}
			return interrupt;
		}

		public IEnumerable<RectangleF> CoveredRects()
		{
			float width = Model.Size.Width;
			float height = Model.Size.Height;
			// A zero or negative radius covers the whole area.
			if (Radius <= 0)
			{
				yield return new RectangleF(0, 0, width, height);
				yield break;
			}

			var top = Math.Max(0f, Center.Y - Radius);
			var bottom = Math.Min(height, Center.Y + Radius);
			// When the circle lies entirely above or below the area, the whole area is covered.
			if (top >= bottom)
			{
				yield return new RectangleF(0, 0, width, height);
				yield break;
			}
			if (top > 0)
				yield return new RectangleF(0, 0, width, top);
			if (bottom < height)
				yield return new RectangleF(0, bottom, width, height - bottom);

			// The band between top and bottom is cut into 48 strips. Each strip uses the circle's
			// half-width at its middle height, so radius 10 with dy 6 gives a half chord of 8.
			var strip = (bottom - top) / Strips;
			for (var i = 0; i < Strips; i++)
			{
				var y = top + i * strip;
				var dy = y + strip / 2 - Center.Y;
				var halfChord = (float)Math.Sqrt(Math.Max(0f, Radius * Radius - dy * dy));
				// Clamping keeps both pieces inside 0..width. A strip whose chord spans the whole
				// width emits nothing.
				var left = Math.Min(width, Math.Max(0f, Center.X - halfChord));
				var right = Math.Max(0f, Math.Min(width, Center.X + halfChord));
				if (left > 0)
					yield return new RectangleF(0, y, left, strip);
				if (right < width)
					yield return new RectangleF(right, y, width - right, strip);
			}
		}
	}
}
