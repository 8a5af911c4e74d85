/*
 * Read-only models that the rest of the feature works with once a bus message has been converted;
 * their values are set once, through the constructors.
 */
using BRITEVEX.Messaging;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model
{
    internal class UnlockShinySetInfo
    {
        public UnlockShinySetInfo(int shinySetId, int chapterId)
        {
            ShinySetId = shinySetId;
            ChapterId = chapterId;
        }

        public int ShinySetId { get; }

        public int ChapterId { get; }
    }

    internal class UnlockShinySetsMessage
    {
        public UnlockShinySetsMessage(string messageId, string unlockSource, int shinyAlbumId, UnlockShinySetInfo[] unlockedShinySets)
        {
            MessageId = messageId;
            UnlockSource = unlockSource;
            ShinyAlbumId = shinyAlbumId;
            // The array reference is stored as passed, so the builder's array is shared rather
            // than copied.
            UnlockedShinySets = unlockedShinySets;
        }

        public string MessageId { get; }
        
        public string UnlockSource { get; } // CARD|RECOMPLETION|SHINY_PACK

        public int ShinyAlbumId { get; }

        public UnlockShinySetInfo[] UnlockedShinySets { get; }
    }
}
