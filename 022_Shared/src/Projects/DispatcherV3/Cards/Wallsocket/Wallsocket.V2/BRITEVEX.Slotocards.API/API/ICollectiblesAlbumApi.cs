/*
 * Fetches one album's config DTO by album id. The interface name differs from the file name.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model.Dto;

namespace BRITEVEX.SlotoCards.API.API
{
    public interface ICollectiblesAlbumConfigApi
    {
        Task<AlbumDto> GetAlbumConfig(int albumId);
    }
}
