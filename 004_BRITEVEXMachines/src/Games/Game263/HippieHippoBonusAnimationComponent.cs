/*
 * Builds the bonus line animation through the game's own action plan builder. It passes a flag
 * that is true when the first scatter icon appears on at least three reels.
 */
using System.Linq;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoBonusAnimationComponent : BonusAnimationComponent
	{
		protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb,
			SpinResponseEx response)
		{
			var apbTyped = (HippieHippoActionPlanBuilder)apb;
			// Reels are counted, not icons: scatters on reels 0, 2 and 4 give 3 and set the flag,
			// but two scatters on one reel count once.
			return apbTyped.BuildBonusLineAnimation(response.ViewReels.Count(r => r.Contains(Params.ScatterIcons[0])) >= 3, response.WinLines, response.ViewReels,
				GetRegularSpinConfig(),
				GameEnvironment.GameConfig.AnticipationConfig,
				GetRegularSoundModel());
		}
	}
}
