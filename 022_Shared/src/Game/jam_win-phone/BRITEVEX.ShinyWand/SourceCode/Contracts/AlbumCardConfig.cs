/*
 * Data contracts for an album's layout and progress: an album holds sets, a set holds cards, and a
 * set's state records how many it has collected. Each class writes its fields into a string-keyed
 * dictionary and reads them back under the same keys. Nested objects are stored as arrays of such
 * dictionaries, so Serialize output fed to Deserialize rebuilds the object.
 */
using System.Collections.Generic;
using System.Linq;
using EventBus.Events.Data;


namespace BRITEVEX.ShinyWand.Contracts
{
    public class AlbumCardConfig : IFastSerializable, IFastDeserializable
    {
        public int CardId;
        public string Type;
        public int Stars;

        #region Serialization

        public void Deserialize(IDictionary<string, object> data)
        {
            // The casts are direct, so a missing key throws KeyNotFoundException. A value not
            // boxed as exactly int or string throws InvalidCastException; a boxed long for CardId,
            // for example, fails.
            CardId = (int) data["CardId"];
            Type = (string) data["Type"];
            Stars = (int) data["Stars"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                {"CardId", CardId},
                {"Type", Type},
                {"Stars", Stars}
            };
        }

        #endregion
    }

    public class AlbumSetConfig : IFastSerializable, IFastDeserializable
    {
        public int SetId;
        public string BackgroundUrl;
        public string LogoUrl;
        public AlbumCardConfig[] Cards;

        #region Serialization

        public void Deserialize(IDictionary<string, object> data)
        {
            SetId = (int) data["SetId"];
            BackgroundUrl = (string) data["BackgroundUrl"];
            LogoUrl = (string) data["LogoUrl"];
            // Cards must arrive as an actual IDictionary<string, object>[], not a list or an
            // object[]. Each element becomes a new AlbumCardConfig in the same order.
            var cards = (IDictionary<string, object>[]) data["Cards"];
            Cards = new AlbumCardConfig[cards.Length];
            for (var i = 0; i < cards.Length; i++)
            {
                var card = new AlbumCardConfig();
                card.Deserialize(cards[i]);
                Cards[i] = card;
            }
        }

        public IDictionary<string, object> Serialize()
        {
            // Cards are written as an array of dictionaries, the same shape Deserialize expects.
            return new Dictionary<string, object>
            {
                {"SetId", SetId},
                {"BackgroundUrl", BackgroundUrl},
                {"LogoUrl", LogoUrl},
                {"Cards", Cards.Select(f => f.Serialize()).ToArray()}
            };
        }

        #endregion
    }

    public class AlbumConfigResponse : IFastSerializable, IFastDeserializable
    {
        public int AlbumId;
        public AlbumSetConfig[] Sets;

        #region Serialization

        public void Deserialize(IDictionary<string, object> data)
        {
            AlbumId = (int) data["AlbumId"];
            // Sets follow the same array rule as the cards inside each set.
            var sets = (IDictionary<string, object>[]) data["Sets"];
            Sets = new AlbumSetConfig[sets.Length];
            for (var i = 0; i < sets.Length; i++)
            {
                var set = new AlbumSetConfig();
                set.Deserialize(sets[i]);
                Sets[i] = set;
            }
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                {"AlbumId", AlbumId},
                {"Sets", Sets.Select(f => f.Serialize()).ToArray()}
            };
        }

        #endregion
    }

    public class AlbumSetState : IFastSerializable, IFastDeserializable
    {
        public int SetId;
        public int Collected;

        #region Serialization

        public void Deserialize(IDictionary<string, object> data)
        {
            // Collected is read as a plain int count, and no range is checked.
            SetId = (int) data["SetId"];
            Collected = (int) data["Collected"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                {"SetId", SetId},
                {"Collected", Collected}
            };
        }
        #endregion
    }
}
