/*
 * One tooltip. It has a string Id, a configuration, a TooltipState and an active flag. It is set
 * up with an initialize context, shown with a DTO payload and hidden, and it gives its size and
 * must be disposed.
 */
using System;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Contracts
{
    public interface ITooltip : IRectangle, IDisposable
    {
        string Id { get; }
        TooltipConfiguration Configuration { get; }
        TooltipState State { get; }
        bool IsActive { get; }
        
        void Initialize(TooltipInitializeContext initializeContext);
        void Show(ITooltipDto payload);
        void Hide();
    }
}
