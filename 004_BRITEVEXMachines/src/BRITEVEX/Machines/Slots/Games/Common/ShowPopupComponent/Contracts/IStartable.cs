/*
 * Starts an animation for the given popup event info.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts
{
    public interface IStartable
    {
        void StartAnimation(IShowPopupEventInfo showPopupEventInfo);
    }
}
