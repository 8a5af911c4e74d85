/*
 * Format strings for MiniGame21 round resources, each filled with a single index through {0}: for
 * example, index 3 gives "bonus/round3/scene.object", "round3" and "item_3".
 */
using Evtero;
using Evtero.Ext;
using Evtero.Reanimation;
using Evtero.Reanimation.PropValues;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Common.Rounds;
using BRITEVEX.Machines.MiniGames.Infra;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.Machines.MiniGames.MiniGame21.Rounds
{
    public class ResourcesConstants : Constants
    {
        public const string BaseRound_Bg_StaticState_Pattern = "round_{0}_static";
        public const string BaseRound_MoveState_Pattern = "round_{0}_move";

        public const string SubRounds_Scene_Path_Pattern = "bonus/round{0}/scene.object";
        public const string SubRounds_RoundPattern = "round{0}";
        public const string SubRounds_Items_Pattern = "item_{0}";
    }
}
