/*
 * A full-screen black overlay whose alpha comes from Fade. While Enabled it draws and accepts
 * every touch, so nothing underneath receives them. When disabled it neither draws nor hit-tests.
 * The Enabled and Rectangle setters keep IsTouchable and TouchableArea in step with the drawn
 * area.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;

namespace SYDENOR.Common.UI.Controls
{
	public class FadeSceneObject : SceneObject
	{
		public float Fade;
		public FadeSceneObject(Game game, IContentManager manager) : this(game, manager, 0f)
		{
		}

		public FadeSceneObject(Game game, IContentManager manager, float fade) : base(game, manager)
		{
			Fade = fade;
			var r = base.Game.GraphicsDevice.CoordinateSystem;
			Rectangle = new RectangleF(r.Left, r.Top, r.Width, r.Height);
			Enabled = true;

			TouchEvent += OnTouchEvent;
		}

		private void OnTouchEvent(SceneObject sceneObject, Evtero.Events.AbstractTouchEvent e)
		{
			if (Enabled)
			{
				e.Accept();
			}
		}

		private RectangleF _rectangle;
		private bool _enabled;


		public RectangleF Rectangle
		{
			get { return _rectangle; }
			set
			{
				_rectangle = value;
				// The touch area is truncated to whole units, e.g. an X of 10.7 becomes 10.
				TouchableArea = new Rectangle((int)value.X, (int)value.Y, (int)value.Width, (int)value.Height);
			}
		}

		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
				IsTouchable = value;
			}
		}

		protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
		{
			if (Enabled)
			{
				var states = manager.PeekStates();
				states.BlendState = RenderSupport.BlendStatesManager.AlphaBlend;
				states.Effect = null;
				manager.PushStates(states);

				// Fade is expected in the range 0..1 and maps to alpha 0..255, e.g. 0.5 gives
				// (byte)127.5 = 127.
				manager.Draw(null, Rectangle, Evtero.Rectangle.Empty, new Color(0, 0, 0, (byte)(255 * Fade)));
				manager.PopStates();

				return true;
			}
			return false;
		}

		public override bool IsInPoint(Evtero.Point point, Rectangle localRect)
		{
			// This is a half-open test on the stored float rectangle that ignores localRect: a
			// point exactly at X + Width is outside.
			return Enabled && _rectangle.X <= point.X && point.X < _rectangle.X + _rectangle.Width
			       && _rectangle.Y <= point.Y && point.Y < _rectangle.Y + _rectangle.Height;
		}
	}
}
