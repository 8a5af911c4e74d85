/*
 * Presents several data messages as one. Each lookup checks the inner messages in list order, and
 * the first one that holds the key wins.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class CompositeMessage : IDataMessage, IShowPopupEventInfo
    {
        public List<IDataMessage> _messages;

        public CompositeMessage(List<IDataMessage> messages)
        {
            _messages = messages;
        }

        public bool TryGetMessage<T>(string key, out T value)
        {
            // Null entries are skipped. An empty list, or a key found nowhere, yields default(T)
            // and false.
            foreach (var msg in _messages)
            {
                if (msg != null)
                {
                    if (msg.TryGetMessage<T>(key, out value))
                        return true;
                }
            }

            value = default(T);
            return false;
        }

        public T GetMessage<T>(string key)
        {
            T value;
            if (TryGetMessage<T>(key, out value))
                return value;

            // Unlike TryGetMessage, a key missing from every inner message is an error here.
            throw new ArgumentException("don't found key: \"" + key + "\"");
        }
    }
}
