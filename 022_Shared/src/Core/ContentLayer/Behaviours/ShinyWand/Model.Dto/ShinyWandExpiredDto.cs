/*
 * Expiration payload: amount and ttl plus albums, which may be null.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public class ShinyWandExpiredDto : ShinyWandUserStateDto
    {
        public ShinyWandAlbumInfoDto[] albums;
    }
}
