/*
 * Data shapes for a batch of clans and for a page of found clan ids with the next offset.
 */
namespace BRITEVEX.Clans.API.Model.Dto
{
    public class ClansInfoDto
    {
        public ClanDto[] clans;
    }

    public class FoundClansDto
    {
        public string[] clansIds;
        public int nextOffset;

        /// <summary>
        /// Empty and WithError hold equal contents, so only a reference check tells them apart.
        /// </summary>
        public static FoundClansDto Empty = new FoundClansDto{clansIds = new string[0]};
        public static FoundClansDto WithError = new FoundClansDto{clansIds = new string[0]};
    }

    
}
