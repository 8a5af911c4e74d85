/*
 * One async call that returns the album collection DTO. The interface is marked Obsolete, so every
 * use draws a build warning.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model.Dto;

namespace BRITEVEX.SlotoCards.API.Gallery
{
    [Obsolete("Do not use this interface in new code. It works incorrect with album re-completion etc.")]
    public interface IGalleryApi
    {
        Task<AlbumCollectionDto> GetAlbumCollection();
    }
}
