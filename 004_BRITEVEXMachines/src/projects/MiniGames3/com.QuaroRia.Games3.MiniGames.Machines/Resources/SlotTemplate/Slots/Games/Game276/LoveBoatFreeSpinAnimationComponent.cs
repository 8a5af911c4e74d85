/*
 * Extends the free spin and scatter win animations so the free spins bottom panel shows each win
 * with that spin's multiplier. Spins winning under 0.01 keep the base animation unchanged.
 * Otherwise the free spin case first appends the line end-blink for the configured blink duration.
 * Both cases then wrap the result with AttachBottomPanelAnimation, passing 0, the win amount and
 * the multiplier.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	internal class LoveBoatFreeSpinAnimationComponent : FreespinAnimationComponent
	{
		private readonly LoveBoatFreeSpinsBottomPanelComponent _bottomPanel;

		public LoveBoatFreeSpinAnimationComponent(LoveBoatFreeSpinsBottomPanelComponent bottomPanel)
		{
			_bottomPanel = bottomPanel;
		}

		protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			var result = base.CreateFreeSpinAnimation(apb, response);

			if (response.WinAmount < 0.01)
			{
				return result;
			}

			result = new SequenceAction(result,
				RegularWildActionPlans.Line.EndBlink(GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration));

			return _bottomPanel.AttachBottomPanelAnimation(result, 0, response.WinAmount, response.FreeSpinsMultiplier);
		}

		protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			var result = base.CreateScatterAnimation(apb, response);

			if (response.WinAmount < 0.01)
			{
				return result;
			}

			return _bottomPanel.AttachBottomPanelAnimation(result, 0, response.WinAmount, response.FreeSpinsMultiplier);
		}
	}
}
