/*
 * Wire form of one album with its card and set id arrays.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public class ShinyWandAlbumInfoDto : IDto
    {
        public int albumId;
        public int[] cardIds;
        public int[] setIds;
    }
}
