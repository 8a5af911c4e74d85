/*
 * Turns touches into two events: one with no argument for a click anywhere, and one with a string
 * argument for a click on a tooltip. It is set up with a context and is disposable.
 */
using System;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Contracts
{
    public interface ITooltipTouchSolver : IDisposable
    {
        event Action AnywhereClicked;
        event Action<string> TooltipClicked;

        void Initialize(TooltipInitializeContext initializeContext);
    }
}
