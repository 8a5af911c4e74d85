/*
 * Member-less marker for the event info that popup commands receive.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts
{
    public interface IShowPopupEventInfo
    {
    }
}
