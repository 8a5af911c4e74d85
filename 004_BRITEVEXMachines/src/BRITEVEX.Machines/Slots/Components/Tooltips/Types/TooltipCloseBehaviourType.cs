/*
 * Ways a tooltip may close: None, OnTooltip or Anywhere. None is the default 0.
 */
namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public enum TooltipCloseBehaviourType
    {
        None,
        OnTooltip,
        Anywhere
    }
}
