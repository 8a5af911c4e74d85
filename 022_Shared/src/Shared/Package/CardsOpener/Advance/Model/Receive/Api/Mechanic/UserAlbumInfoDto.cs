/*
 * User's album progress: album id, per-set entries and a tutorial flag.
 */
using System;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class UserAlbumInfoDto
    {
        public int Id;
        public UserSetInfo[] Sets;
        public bool showTutorial;

        /// <summary>
        /// Builds a placeholder for the given album with no sets and the tutorial off.
        /// </summary>
        public static UserAlbumInfoDto GetEmpty(int albumId)
        {
            return new UserAlbumInfoDto{Id = albumId, Sets = Array.Empty<UserSetInfo>(), showTutorial = false};
        }
    }
}
