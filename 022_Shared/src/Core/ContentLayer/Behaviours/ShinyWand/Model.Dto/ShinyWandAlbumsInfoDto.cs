/*
 * Albums reply: inherits amount and ttl, then adds albums, status and rewards.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public class ShinyWandAlbumsInfoDto : ShinyWandUserStateDto
    {
        public ShinyWandAlbumInfoDto[] albums;
        public ShinyWandStatus status;
        public ShinyWandRewardDto[] rewards;
    }
}
