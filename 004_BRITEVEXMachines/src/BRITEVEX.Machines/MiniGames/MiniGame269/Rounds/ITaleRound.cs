/*
 * A round exposing its scene and a settable top panel.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal interface ITaleRound
    {
        SceneObject Scene { get; }

        TopPanel TopPanel { get; set; }
    }
}
