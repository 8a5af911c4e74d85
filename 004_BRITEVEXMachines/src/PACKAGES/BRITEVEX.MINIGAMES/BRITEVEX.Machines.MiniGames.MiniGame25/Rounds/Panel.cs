/*
 * Loads the bonus panel scene and adds nothing beyond its scene path.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame25.Rounds
{
    internal class Panel : SceneBase
    {
        protected override string ScenePath => "bonus/panel/scene.object";

        public Panel()
        {
        }
    }
}
