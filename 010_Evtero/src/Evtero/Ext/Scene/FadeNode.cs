/*
 * A widget node that claims touches across a fade rectangle while FadeEnabled is true, and
 * re-raises each touch it handles through its Touch event. The fade rectangle starts as the
 * current projection.
 */
using System;
using Evtero.Events;
using Evtero.Scene.V3.Widgets;

namespace Evtero.Ext.Scene
{
	public class FadeNode : WidgetNode
	{
		public FadeNode(Game game, float fade)
			: base(game)
		{
			Fade = fade;
			FadeEnabled = true;
			FadeRectangle = game.GetCurrentProjection();
		}

		public event Action<AbstractTouchEvent> Touch;

		public float Fade { get; set; }

		public bool FadeEnabled { get; set; }

		public RectangleF FadeRectangle { get; set; }

		public override bool IsInPoint(Point point, Rectangle localRect)
		{
			var r = FadeRectangle;
			// The hit test ignores localRect. Left and top edges count as inside; right and bottom
			// edges count as outside.
			return FadeEnabled && r.X <= point.X && point.X < r.X + r.Width && r.Y <= point.Y && point.Y < r.Y + r.Height;
		}

		protected override void OnTouch(AbstractTouchEvent e)
		{
			base.OnTouch(e);
			if (Touch != null)
				Touch(e);
		}
	}
}
