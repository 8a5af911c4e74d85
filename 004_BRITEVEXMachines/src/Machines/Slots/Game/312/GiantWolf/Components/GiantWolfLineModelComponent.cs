/*
 * Scales the base payline width by screen height relative to a 768 height and leaves it unchanged
 * at exactly 768.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
	public class GiantWolfLineModelComponent : LineModelComponent
	{
		private const int MaxHeight = 768;

		private readonly Game _game;

		public GiantWolfLineModelComponent(Game game)
		{
			_game = game;
		}

		protected override int GetLineWidth(SceneObject scene)
		{
			if (_game.GraphicsAdapter.ScreenSize.Height == MaxHeight)
				return base.GetLineWidth(scene);

			// Integer math, for example: width 6 at height 1080 gives 6*1080/768 = 8, plus 1 = 9.
			return base.GetLineWidth(scene) * _game.GraphicsAdapter.ScreenSize.Height / MaxHeight + 1;
		}
	}
}
