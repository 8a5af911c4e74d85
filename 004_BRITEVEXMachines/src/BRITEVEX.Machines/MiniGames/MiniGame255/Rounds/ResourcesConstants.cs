/*
 * Format patterns filled with a round index, so index 2 gives bonus/round2/scene.object and
 * round_2.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame255.Rounds
{
    public class ResourcesConstants
    {
        public const string SubRounds_Scene_Path_Pattern = "bonus/round{0}/scene.object";
        public const string SubRounds_RoundPattern = "round_{0}";
        public const string SubRounds_TransitionState = "transitions";
    }
}
