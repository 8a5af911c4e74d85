/*
 * Defines the fifth race round. It extends BaseRound with a foreground layer that starts moving
 * when the players' run begins, and otherwise keeps the base behavior.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    internal class Round5 : BaseRound
    {
        private SceneObject _fg;

        protected override string ScenePath { get { return "bonus/round5/scene.object"; } }

        internal Round5(Panel panel, PlayersProvider provider)
            : base(panel, provider)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // This runs after base.OnInitialize, so the base class's scene setup is already done.
            _fg = Scene.BFSearch<SceneObject>("fg");
        }

        /// <summary>
        /// The foreground is switched to "move" first, then the base run is returned unchanged, so
        /// callers still await the base animation.
        /// </summary>
        protected override Task ShowPlayersRunning(RoundDto dto, SceneObject selectedBg)
        {
            _fg.ToState("move");
            return base.ShowPlayersRunning(dto, selectedBg);
        }
    }
}
