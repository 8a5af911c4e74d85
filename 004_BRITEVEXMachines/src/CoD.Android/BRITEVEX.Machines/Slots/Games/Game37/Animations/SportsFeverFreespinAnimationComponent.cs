/*
 * Customizes the free-spin animations for this game. Reel stops are BonusBlinkSlotStopAction
 * instances built from the spin config and sound model the caller passes in, plus the configured
 * bonus icons. Free-spin and gift-spin wins both use FreeSpinLineAction with the free-spin win
 * sound and differ only in the config, FreeSpinConfig versus GiftSpinConfig. Scatter wins first
 * stop the free-spin start sound and then run a ScatterLineAction. The single BaseWildEnumerator
 * made in OnInitialize goes to every line action here, so OnInitialize has to run before any of
 * the Create methods that use it.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game37.Animations
{
    internal class SportsFeverFreespinAnimationComponent : FreespinAnimationComponent
    {
        private BaseWildEnumerator _baseWildEnumerator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _baseWildEnumerator = new BaseWildEnumerator(Params.WildSize);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(
            SpinResponseEx response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Spin config and sound model come from the parameters rather than the regular
            // getters, so the stop follows whatever config and sound model the caller chose for
            // this free spin.
            return new BonusBlinkSlotStopAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                GameEnvironment.GameConfig.AnticipationConfig,
                soundModel,
                GameEnvironment.AnticipatorActivator,
                Params.BonusIcons
            );
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new FreeSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                Params.WildIcons,
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                _baseWildEnumerator,
                GameEnvironment.WildActivator);
        }

        /// <summary>
        /// Identical to CreateFreeSpinAnimation except for GiftSpinConfig; wilds, win sound and
        /// enumerator are shared with regular free spins.
        /// </summary>
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new FreeSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.GiftSpinConfig,
                Params.WildIcons,
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                _baseWildEnumerator,
                GameEnvironment.WildActivator);
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SeriesAction
            (
                new StopSoundAction(GameEnvironment.FreeSpinSoundModel.GetStartSpinSound()),
                new ScatterLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                    GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                    GameEnvironment.GameConfig.FreeSpinConfig, "repeated",
                    GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                    GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                    Params.ScatterIcons, Params.WildIcons, _baseWildEnumerator, GameEnvironment.WildActivator)
            );
        }
    }
}
