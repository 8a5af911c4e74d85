/*
 * Bonus animation that, during free spins with a win of at least 0.01, attaches the bottom panel's
 * increase-win animation to the base animation.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Serialization;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	internal class LoveBoatBonusAnimationComponent : BonusAnimationComponent
	{
		private readonly LoveBoatFreeSpinsBottomPanelComponent _bottomPanel;

		public LoveBoatBonusAnimationComponent(LoveBoatFreeSpinsBottomPanelComponent bottomPanel)
		{
			_bottomPanel = bottomPanel;
		}

		protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			var animation = base.CreateBonusAnimation(apb, response);
			if (GameEnvironment.SlotState.IsFreespins && !(response.WinAmount < 0.01))
			{
				// The counter runs from 0 to the win divided by the free-spins multiplier, e.g.
				// win 30 with multiplier 3 gives 10.
				return _bottomPanel.AttachIncreaseWinAnimation(animation, 
					0,
					response.WinAmount / response.FreeSpinsMultiplier
					);
			}
			return animation;
		}
	}
}
