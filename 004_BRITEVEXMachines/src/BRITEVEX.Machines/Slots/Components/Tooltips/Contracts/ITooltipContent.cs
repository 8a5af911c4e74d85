/*
 * Content inside a tooltip. It is set up with a context, filled from a DTO and loaded
 * asynchronously. It returns interval actions for waiting in, or changing to, a state named by a
 * string, and it has a size and is disposable.
 */
using System;
using System.Threading.Tasks;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Contracts
{
    public interface ITooltipContent : IRectangle, IDisposable
    {
        void Initialize(TooltipInitializeContext initializeContext);
        AbstractIntervalAction GetWaitStateAnimation(string state);
        AbstractIntervalAction GetChangeStateAnimation(string state);
        void SetInfo(ITooltipDto dto);
        Task Load();
    }
}
