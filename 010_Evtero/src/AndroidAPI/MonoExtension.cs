/*
 * Attaches descriptions to actions in a ConditionalWeakTable, which does not keep the actions
 * alive. Without the PROFILE symbol, SetDescription calls are compiled away and GetDescription
 * returns null; a second Add for the same action throws.
 */
using System.Runtime.CompilerServices;
using Evtero.Actions;

namespace Evtero;

public static class ToolData
{
    private static ConditionalWeakTable<AbstractAction, string> ActionDescriptions =
        new ConditionalWeakTable<AbstractAction, string>();

    [System.Diagnostics.Conditional("PROFILE")]
        public static void SetDescription(this AbstractAction action, string description)
        {
            ActionDescriptions.Add(action, description);
        }

        public static string GetDescription(this AbstractAction action)
        {
            if(ActionDescriptions.TryGetValue(action, out var description))
                return description;
            return null;
        }
}
