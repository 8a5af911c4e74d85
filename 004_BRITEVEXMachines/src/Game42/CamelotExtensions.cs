/*
 * Writes an "x" prefix plus the comma-separated value into the descendant text object
 * "multiplier_text", found breadth-first.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    public static class CamelotExtensions
    {
        public static void SetText(this SceneObject so, double value)
        {
            so.BFSearch<TextSceneObject>("multiplier_text").Text = $"x{value.ToCommaSeparatedString()}";
        }
    }
}
