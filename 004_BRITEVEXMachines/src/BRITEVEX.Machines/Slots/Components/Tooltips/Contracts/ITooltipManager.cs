/*
 * Manages tooltips by string id. It is set up with a context, shows a tooltip with a payload,
 * hides one tooltip or all of them, and reports a tooltip's TooltipState. It is disposable.
 */
using System;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Contracts
{
    public interface ITooltipManager : IDisposable
    {
        void Initialize(TooltipInitializeContext initializeContext);
        void Show(string id, ITooltipDto payload);
        void Hide(string id);
        void HideAll();
        TooltipState GetState(string id);
    }
}
