/*
 * Gives the free-spin animation component game-specific actions. The reel stop uses
 * PrinceEclipseSlotStopAction, fed with the reel engine, view reels, anticipation settings,
 * anticipator activator and reels height. Scatter entry uses the shared
 * BeginFreeSpinNoWinLineAction with the scatter icons. Both regular and gift free-spin wins use
 * PrinceEclipseFreeSpinLineAction with the wild icons. Each method only builds an action from the
 * response and GameEnvironment and does not run it.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.NoWinLines.Config;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseFreeSpinAnimationComponent : Components.Actions.NoWinLines.Animations.FreeSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return new PrinceEclipseSlotStopAction(GameEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                GameEnvironment.GameConfig.AnticipationConfig,
                soundModel,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.GameConfig.StaticConfig.ReelsHeight);
        }

        /// <summary>
        /// Unlike the two line actions below, this one takes the scatter icons and the free-spin
        /// start sound instead of the wild icons and FsSound.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new Components.Actions.NoWinLines.Animations.BeginFreeSpinNoWinLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                "repeated",
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                Params.ScatterIcons);
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new PrinceEclipseFreeSpinLineAction(GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                "repeated",
                Params.WildIcons,
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                FsSound);
        }

        /// <summary>
        /// Built the same way as CreateFreeSpinAnimation, except that GiftSpinConfig replaces
        /// FreeSpinConfig, so gift spins get their own line configuration.
        /// </summary>
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new PrinceEclipseFreeSpinLineAction(GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.GiftSpinConfig,
                "repeated",
                Params.WildIcons,
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                FsSound);
        }
    }
}
