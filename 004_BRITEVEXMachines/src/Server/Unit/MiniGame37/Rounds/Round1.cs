/*
 * Defines the first race round. It supplies only its own scene path and relies on BaseRound, with
 * the shared panel and players provider, for all behavior.
 */
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Patterns;
using NewMinigameEngine.Reels.Rotation;
using NewMinigameEngine.Selections;
using SYDENOR.Common.Network;
using BRITEVEX.Machines.MiniGames.MiniGame37.Reels;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    /// <summary>
    /// Uses the scene at bonus/round1. It adds no behavior of its own.
    /// </summary>
    internal class Round1 : BaseRound
    {
        protected override string ScenePath { get { return "bonus/round1/scene.object"; } }

        internal Round1(Panel panel, PlayersProvider provider)
            : base(panel, provider)
        {
        }
    }
}
