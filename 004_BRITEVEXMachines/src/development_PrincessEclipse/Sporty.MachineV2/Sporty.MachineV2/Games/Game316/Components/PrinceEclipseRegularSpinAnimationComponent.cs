/*
 * Replaces two steps of the regular spin animation. The stop action becomes
 * PrinceEclipseSlotStopAction, which is given the per-reel heights from the static config so it
 * can count how many positions remain on later reels. The autospin win-line animation becomes
 * PrinceEclipseFreeSpinLineAction, built with the free-spin config, the repeated animation name,
 * the wild icon list, the free-spin model's win sound and FsSound. As a result, autospin wins use
 * the free-spin presentation.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return new PrinceEclipseSlotStopAction(GameEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(),
                GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), GameEnvironment.AnticipatorActivator,
                GameEnvironment.GameConfig.StaticConfig.ReelsHeight);
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb,
            SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            return new PrinceEclipseFreeSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig, (FastString)"repeated", Params.WildIcons, GameEnvironment.FreeSpinSoundModel.GetWinSound(), FsSound);
        }
    }
}
