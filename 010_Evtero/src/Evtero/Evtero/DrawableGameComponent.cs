/*
 * A game component that can also draw, with a Visible flag that raises VisibleChanged on change
 * and a DrawOrder. Hidden is derived from Visible and Enabled together. Graphics content has a
 * load and unload pair guarded by IsGfxContentLoaded, so the work subclasses put in
 * LoadComponentGfxContent and UnloadComponentGfxContent runs once per state change. Dispose
 * unloads graphics content before the base class disposes.
 */
using System;
using Evtero.Graphics;

namespace Evtero
{
	public class DrawableGameComponent : GameComponent, IDrawable
	{
		private bool _visible = true;
		private int _drawOrder;

		public DrawableGameComponent()
		{
		}

		public DrawableGameComponent(Game game) : base(game)
		{
		}

		public event Action<IDrawable> VisibleChanged;

		public bool Visible
		{
			get { return _visible; }
			set
			{
				if (_visible != value)
				{
					_visible = value;
					if (VisibleChanged != null)
						VisibleChanged(this);
				}
			}
		}

		public int DrawOrder
		{
			get { return _drawOrder; }
			// Unlike Visible, changing DrawOrder raises no event.
			set { _drawOrder = value; }
		}

		public override bool Hidden
		{
			get { return GetHidden(); }
			set { SetHidden(value); }
		}

		public bool IsGfxContentLoaded { get; private set; }

		public RenderSupport RenderSupport
		{
			get { return Game == null ? null : Game.RenderSupport; }
		}

		public IGraphicsDevice GraphicsDevice
		{
			get { return Game == null ? null : Game.GraphicsDevice; }
		}

		protected virtual void SetHidden(bool hidden)
		{
			Visible = !hidden;
			Enabled = !hidden;
		}

		protected virtual bool GetHidden()
		{
			// Hidden only when both are off: Visible true with Enabled false gives false.
			return !Visible && !Enabled;
		}

		public virtual void LoadGfxContent()
		{
			if (IsGfxContentLoaded)
				return;

			// The flag is set before the subclass hook, so a nested call returns early; if the
			// hook throws, the flag stays set.
			IsGfxContentLoaded = true;
			LoadComponentGfxContent();
		}

		public virtual void UnloadGfxContent()
		{
			if (!IsGfxContentLoaded)
				return;

			IsGfxContentLoaded = false;
			UnloadComponentGfxContent();
		}

		protected virtual void LoadComponentGfxContent()
		{
		}

		protected virtual void UnloadComponentGfxContent()
		{
		}

		public virtual void Draw(GameTime time, SpriteBatchManager manager)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Graphics content is unloaded only on explicit disposal, not when disposing is false.
			if (disposing)
				UnloadGfxContent();
			base.Dispose(disposing);
		}
	}
}
