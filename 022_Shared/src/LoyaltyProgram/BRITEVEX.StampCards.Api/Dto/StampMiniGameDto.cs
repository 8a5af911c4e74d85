/*
 * Adds the mini-game's items to the bonus-game preview data; winItemId starts at -1 until set.
 */
using BonusGame.Api.Model.Dto.V2;
using SYDENOR.Common.Dto;

namespace BRITEVEX.StampCards.Api.Dto
{
    public class StampMiniGameDto : BonusGameApiPreviewV2Dto, IDto
    {
        public StampMiniGameItemDto[] items;
        public int winItemId = -1;
    }
}
