/*
 * Wire payload with a string trigger type and request id.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public class ShinyWandCardsReceivedDto : IDto
    {
        public string triggerType;
        public string requestId;
    }
}
