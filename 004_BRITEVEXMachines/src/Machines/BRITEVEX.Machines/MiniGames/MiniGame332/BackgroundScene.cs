/*
 * Scene that adds nothing beyond pointing the scene base at the background scene path.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    internal class BackgroundScene : SceneBase
    {
        protected override string ScenePath
        {
            get { return Constants.BackgroundScene_Path; }
        }
    }
}
