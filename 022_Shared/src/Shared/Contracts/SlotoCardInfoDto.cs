/*
 * Describes one card package's rareness, count and card types, and serializes it into nested
 * event-data dictionaries.
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class SlotoCardInfoDto : IFastSerializable
    {
        [Serialization("PackageId")]
        public string PackageId;

        [Serialization("Rareness")]
        public Int32 Rareness;

        [Serialization("Count")]
        public Int32 Count;

        [Serialization("CardTypes")]
        public CardType[] CardTypes;

        public IDictionary<string, object> Serialize()
        {
            // CardTypes becomes an array of per-card dictionaries through CardType.Serialize. A
            // null CardTypes makes Select throw ArgumentNullException, and an empty array gives an
            // empty array.
            var result = new Dictionary<string, object>
            {
                { "PackageId", PackageId },
                { "Rareness", Rareness },
                { "Count", Count },
                { "CardTypes", CardTypes.Select(f => f.Serialize()).ToArray() }
            };
            return result;
        }
    }
}
