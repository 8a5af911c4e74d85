/*
 * Plain field-only shapes that the unlock message payload is read into; the builder maps them to
 * models.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Dto
{
    internal class UnlockShinySetInfoDto
    {
        public int ShinySetId;
        
        public int ChapterId;
    }

    internal class UnlockShinySetsMessageDto
    {
        public string UnlockSource;
        
        public int ShinyAlbumId;

        public UnlockShinySetInfoDto[] UnlockedShinySets;
    }
}
