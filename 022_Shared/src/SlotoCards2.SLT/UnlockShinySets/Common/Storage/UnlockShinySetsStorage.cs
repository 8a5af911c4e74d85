/*
 * Holds the message ids already loaded and the set configs gathered from them; one instance serves
 * both the loading and the reading interfaces.
 */
using System.Collections.Generic;
using BRITEVEX.SlotoCardsV2.Common.Model.Config;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Storage
{
    internal class UnlockShinySetsStorage : IUnlockShinySetsStorage, IUnlockShinySetsLoadingStorage
    {
        public List<string> LoadedMessages { get; } = new List<string>();
        
        public List<SetConfig> SetsInfos { get; } = new List<SetConfig>();
    }
}
