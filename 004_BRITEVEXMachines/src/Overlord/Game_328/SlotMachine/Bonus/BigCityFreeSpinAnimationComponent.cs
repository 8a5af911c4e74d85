/*
 * Builds the free-spin, gift-spin and scatter animations for this machine, each as a line action
 * that receives the shared wilds component. The free-spins sound is fetched from the root scene
 * when the component starts and kept in a field, so free-spin animations created after OnStart can
 * use it. Gift spins reuse the free-spin animation unchanged.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Animations;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        private readonly BigCityWildsComponent _wildsComponent;
        private BaseSoundSceneObject _fsSound;

        public BigCityFreeSpinAnimationComponent(BigCityWildsComponent wildsComponent)
        {
            _wildsComponent = wildsComponent;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // This runs after base.OnStart so the base setup comes first. CreateFreeSpinAnimation
            // passes this field, which stays null until this line has run.
            _fsSound = SlotSceneHelper.GetFreeSpinsSound(GameEnvironment.RootScene);
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new BigCityFreeSpinsLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel,GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel.GetWinSound(), _fsSound, _wildsComponent);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return CreateFreeSpinAnimation(apb, response);
        }

        /// <summary>
        /// Scatter wins use the free-spin config and win sound, and also receive the start-spin
        /// sound and the scatter icon parameters.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new BigCityScatterNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig,
                "repeated", GameEnvironment.FreeSpinSoundModel.GetWinSound(), GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(), Params.ScatterIcons, _wildsComponent);
        }
    }
}
