/*
 * Keeps an append-only history of distinct deeplinks and raises Changed after each new entry.
 * AppendLink builds a DeepLinkInfo and skips it if an equal entry already exists. Otherwise it
 * swaps in a new array one element longer, so readers holding the previous array never see it
 * change.
 */
using System;
using System.Linq;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Deeplinking
{
    public class DeepLinkHistoryStorage
    {
        private readonly object _locker = new object();
        public DeepLinkInfo[] DeepLinks { get; private set; } = new DeepLinkInfo[0];
        /// <summary>
        /// Starts with an empty handler, so raising the event never needs a null check.
        /// </summary>
        public event Action<DeepLinkInfo[]> Changed = a => { };

        public void AppendLink(LinkType type, string baseUrl, System.Collections.Generic.Dictionary<string, string> extra)
        {
            lock (_locker)
            {
                var newDeepLink = new DeepLinkInfo(type, baseUrl, extra);

                // Duplicates are found by value equality on type, base URL and extras, not by
                // reference.
                if (DeepLinks.FirstOrDefault(p => p.Equals(newDeepLink)) == null)
                {
                    var tempArray = new DeepLinkInfo[DeepLinks.Length + 1];
                    
                    for (var i = 0; i < DeepLinks.Length; i++)
                    {
                        tempArray[i] = DeepLinks[i];
                    }

                    tempArray[DeepLinks.Length] = newDeepLink;

                    DeepLinks = tempArray;
                    // The event is raised inside the lock, so a concurrent append waits until
                    // every handler has returned.
                    Changed(DeepLinks);
                }
                
            }
        }
    }
}
