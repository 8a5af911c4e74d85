/*
 * Replaces the line-based free-spin and scatter animations with no-win-line actions that also
 * receive the free-spins scene sound. It also adds a subclass whose free-spin actions take the
 * configured wild icons. Scatter wins here use free-spin sounds for both the win and the start,
 * whereas the parent uses the regular sound model. The sound object is looked up once in OnStart
 * and kept in FsSound, and each factory reads it when the state machine builds its lazy animation.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    partial class FreeSpinAnimationComponent : FreespinAnimationComponent
    {
        /// <summary>
        /// Stays null until OnStart runs, so any action built before that receives null.
        /// </summary>
        protected Evtero.Scene.BaseSoundSceneObject FsSound;

        protected override void OnStart()
        {
            base.OnStart();
            FsSound = SlotSceneHelper.GetFreeSpinsSound(GameEnvironment.RootScene);
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new FreeSpinNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel.GetWinSound(), FsSound);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new FreeSpinNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel.GetWinSound(), FsSound);
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new ScatterNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig, "repeated", GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(), Params.ScatterIcons);
        }
    }

    /// <summary>
    /// Free-spin and gift-spin wins both go through FreeSpinNoWinLineWildsAction with an empty
    /// string argument and Params.WildIcons, while the scatter and stop animations are inherited
    /// unchanged.
    /// </summary>
    class FreespinAnimationWildsComponent : FreeSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new FreeSpinNoWinLineWildsAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel.GetWinSound(), FsSound, "", Params.WildIcons);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new FreeSpinNoWinLineWildsAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                FsSound, "", Params.WildIcons);
        }
    }
}
