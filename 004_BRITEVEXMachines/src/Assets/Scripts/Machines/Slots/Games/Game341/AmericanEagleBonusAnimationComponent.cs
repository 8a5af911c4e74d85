/*
 * Picks the animation shown for a bonus win. When the chosen bonus room equals ScatterBonusNumber
 * (1), it builds the scatter line animation; otherwise it builds the bonus line animation. Both
 * use the same win lines, visible reels, regular spin config, anticipation config and sound model.
 */
using Evtero;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    internal class AmericanEagleBonusAnimationComponent : BonusAnimationComponent
    {
        protected override AbstractIntervalAction CreateBonusAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb,
            SpinResponseEx response)
        {
            if (response.BonusChoosenRoom == AmericanEagleConstants.ScatterBonusNumber)
            {
                return apb.BuildScatterLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(),
                    GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
            }
            else
            {
                return apb.BuildBonusLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(),
                    GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
            }
        }
    }
}
