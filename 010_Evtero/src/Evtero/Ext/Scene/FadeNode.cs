using System;
using Evtero.Events;
using Evtero.Scene.V3.Widgets;

namespace Evtero.Ext.Scene
{
	/// <summary>
	/// The dimming layer put under a popup (the V3 form of SYDENOR.Common's FadeSceneObject): black at Fade's alpha over
	/// FadeRectangle (the screen when made). While FadeEnabled it takes every touch that reaches it inside that rectangle,
	/// so nothing beneath gets it, and raises Touch (and TouchEvent) with it; its children (the popup) get touches first.
	/// </summary>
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

		/// <summary>How dark the layer is, 0 (clear) to 1 (black).</summary>
		public float Fade { get; set; }

		public bool FadeEnabled { get; set; }

		/// <summary>The screen area the layer covers, in screen coordinates.</summary>
		public RectangleF FadeRectangle { get; set; }

		public override bool IsInPoint(Point point, Rectangle localRect)
		{
			var r = FadeRectangle;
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
