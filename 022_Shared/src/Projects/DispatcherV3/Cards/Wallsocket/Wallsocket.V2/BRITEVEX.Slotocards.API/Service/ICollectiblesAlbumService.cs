/*
 * Loads album models by id, one at a time or in arrays, at a chosen SlotoCardModelFullness. Three
 * of the four async calls default to Full, GetAlbum requires the level, and GetCachedAlbumModels
 * is synchronous.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Model.Dto;

namespace BRITEVEX.SlotoCards.API.Service
{
    public interface ICollectiblesAlbumService
    {
        /// <summary>
        /// SlotoCardModelFullness is a flags enum, and Full is 15, the bitwise OR of 9, 5, 3 and 1.
        /// </summary>
        Task<AlbumModel> GetAlbumModelWithCache(int albumId, SlotoCardModelFullness fullness = SlotoCardModelFullness.Full);
        Task<AlbumModel[]> GetAlbumsWithCache(int[] neededAlbumIds, SlotoCardModelFullness fullness = SlotoCardModelFullness.Full);
        Task<AlbumModel[]> GetAlbums(int[] neededAlbumIds, SlotoCardModelFullness fullness = SlotoCardModelFullness.Full);
        Task<AlbumModel> GetAlbum(int albumId, SlotoCardModelFullness fullness);
        AlbumModel[] GetCachedAlbumModels(SlotoCardModelFullness fullness);
    }
}
