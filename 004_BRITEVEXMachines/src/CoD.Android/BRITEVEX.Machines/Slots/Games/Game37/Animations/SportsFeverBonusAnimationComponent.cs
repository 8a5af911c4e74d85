/*
 * Customizes the bonus-round animations for this game. Reel stops use BonusBlinkSlotStopAction
 * with the configured bonus icons and the regular spin config and sound model. The bonus win
 * animation is a BonusLineAction given the "repeated" argument and the regular win sound. One
 * BaseWildEnumerator, sized from Params.WildSize, is created in OnInitialize and passed to the
 * line action, so OnInitialize must run before CreateBonusAnimation or a null enumerator is handed
 * over.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game37.Animations
{
    internal class SportsFeverBonusAnimationComponent : BonusAnimationComponent
    {
        private BaseWildEnumerator _baseWildEnumerator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Created after base initialization; the same instance is reused by every bonus line
            // animation this component builds.
            _baseWildEnumerator = new BaseWildEnumerator(Params.WildSize);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return new BonusBlinkSlotStopAction(
                GameEnvironment.ReelEngine,
                r.ViewReels,
                GetRegularSpinConfig(),
                GameEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                GameEnvironment.AnticipatorActivator,
                Params.BonusIcons
                );
        }

        protected override AbstractIntervalAction CreateBonusAnimation(BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new BonusLineAction(GameEnvironment.ReelEngine, response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                "repeated",
                Params.WildIcons,
                GetRegularSoundModel().GetWinSound(),
                _baseWildEnumerator,
                GameEnvironment.WildActivator);
        }
    }
}
