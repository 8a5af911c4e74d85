/*
 * Base for screen notch implementations. It captures the game view's current display cutout once,
 * at construction. HasNotch is true when any of the four safe insets is non-zero, and subclasses
 * supply the public answers.
 */
using Evtero;
using Evtero.Platform;

namespace SYDENOR.Common.Screen.Notch
{
	public abstract class ScreenNotchBase : IScreenNotch
	{
		protected readonly Game _game;

		protected DisplayCutout _notch;

		public ScreenNotchBase(Game game)
		{
			_game = game;

			_notch = _game.GameView.CurrentDisplayMode.Cutout;
		}

		public abstract bool IsNotchEnabled();

		public abstract int GetNotchLeftWidth();

		protected bool HasNotch()
		{
			return _notch.SafeInsetBottom != 0 || _notch.SafeInsetLeft != 0 || _notch.SafeInsetRight != 0 || _notch.SafeInsetTop != 0;
		}
	}
}
