/*
 * Converts an incoming bus message with the unlocked-sets payload into the feature's
 * UnlockShinySetsMessage model. It copies the message id, unlock source and album id, and maps
 * each set entry. A missing payload or a missing set list is logged and yields null, which the
 * observer then rejects.
 */
using Messaging;
using Evtero.Ext;
using System.Linq;
using XLog;
using XLog.Interface;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Builder
{
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Dto;
    using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model;

    internal class UnlockShinySetsMessageBuilder : IUnlockShinySetsMessageBuilder
    {
        private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsMessageBuilder));

        public UnlockShinySetsMessage BuildMessage(Message<UnlockShinySetsMessageDto> message)
        {
            var data = message.Payload;
            if (data == null)
            {
                Log.Error("Missing message payload.");
                return null;
            }

            if (data.UnlockedShinySets == null)
            {
                Log.Error("Missing info about unlocked sets in message.");
                return null;
            }

            // Entries keep their order, and an empty list gives an empty array.
            var unlockedSets = data.UnlockedShinySets
                .Select(x => new UnlockShinySetInfo(x.ShinySetId, x.ChapterId))
                .ToArray();

            return new UnlockShinySetsMessage(message.MessageId, data.UnlockSource, data.ShinyAlbumId, unlockedSets);
        }
    }
}
