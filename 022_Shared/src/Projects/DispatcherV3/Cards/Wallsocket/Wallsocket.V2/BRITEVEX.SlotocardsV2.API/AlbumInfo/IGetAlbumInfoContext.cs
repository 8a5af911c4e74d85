namespace BRITEVEX.SlotoCardsV2.API.AlbumInfo
{
    public interface IGetAlbumInfoContext 
    {
        /// <summary>
        /// Determines whether the command should update the cached information
        /// about the album or not.
        /// </summary>
        bool ForceUpdate { get; }
    }
}
