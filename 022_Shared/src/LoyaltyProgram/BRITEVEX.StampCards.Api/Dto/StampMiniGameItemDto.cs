/*
 * One mini-game item: its id, type, subtype and the rewards it holds.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.StampCards.Api.Dto
{
    public class StampMiniGameItemDto : IDto
    {
        public int itemId;

        public string itemType;

        public string subType;

        public StampMiniGameItemRewardDto[] rewards;
    }
}
