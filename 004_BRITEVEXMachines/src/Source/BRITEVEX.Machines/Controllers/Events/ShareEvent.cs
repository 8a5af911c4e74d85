/*
 * Event that wraps one share DTO; SharingComponent handles it by converting the DTO into a gift
 * sharing event.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Share;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class ShareEvent : IEvent
    {
        public readonly IShareDto ShareDtoObject;

        public ShareEvent(IShareDto shareDtoObject)
        {
            ShareDtoObject = shareDtoObject;
        }
    }
}
