using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    /// <summary>
    /// The sky behind both Peter Pan mini games (Save Wendy and London Sky): its own scene, which each game hangs
    /// under its current round at the back (DrawOrder -1) and moves to the next round.
    /// </summary>
    internal class BackgroundScene : SceneBase
    {
        protected override string ScenePath
        {
            get { return Constants.BackgroundScene_Path; }
        }
    }
}
