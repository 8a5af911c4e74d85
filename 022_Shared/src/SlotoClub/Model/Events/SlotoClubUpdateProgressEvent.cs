/*
 * Event carrying one SlotoClub message for progress-update handlers, set in the constructor and
 * read-only afterward.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.Model.Events
{
    public class SlotoClubUpdateProgressEvent : IEvent
    {
        public ISlotoClubMessage Message { get;}

        public SlotoClubUpdateProgressEvent(ISlotoClubMessage message)
        {
            Message = message;
        }
    }
}
