/*
 * Customizes regular-spin animations for this game. Reel stops blink the configured bonus icons
 * through BonusBlinkSlotStopAction. Manual spins show wins with RegularSpinLineAction, and
 * autospins show wins with AutoSpinLineAction. Both line actions share the BaseWildEnumerator
 * built in OnInitialize from Params.WildSize, so OnInitialize has to precede them.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game37.Animations
{
    internal class SportsFeverRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private BaseWildEnumerator _baseWildEnumerator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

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

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            // Ignores soundModelFactory and uses the regular spin config and the regular sound
            // model's win sound.
            return new RegularSpinLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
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

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            // Autospin lines take FreeSpinConfig instead of the regular config, and their win
            // sound comes from soundModelFactory, so the caller decides which sound model applies.
            return new AutoSpinLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                Params.WildIcons,
                soundModelFactory().GetWinSound(),
                _baseWildEnumerator,
                GameEnvironment.WildActivator);
        }
    }
}
