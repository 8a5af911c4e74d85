/*
 * Immutable album description built from its sets. The constructor flattens every card of every
 * set into one dictionary keyed by card id. HasCard and GetCard then answer id lookups across the
 * whole album without walking the sets again.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.SlotoCardsV2.Common.Model.Config
{
    public class AlbumConfig
    {
        /// <summary>
        /// Built once in the constructor and never changed afterwards; it holds the same CardConfig
        /// instances that the sets expose.
        /// </summary>
        private readonly Dictionary<int, CardConfig> _cardsMap;

        
        public AlbumConfig(
            int id,
            string name,
            IEnumerable<SetConfig> sets,
            string imageUrl,
            string titleLogoUrl,
            bool craftingAvailable
            )
        {
            Id = id;
            Name = name;
            Sets = sets;
            ImageUrl = imageUrl;
            TitleLogoUrl = titleLogoUrl;
            CraftingAvailable = craftingAvailable;

            // ToDictionary throws ArgumentException if two cards in the album share an id, even
            // across different sets, so card ids must be unique per album.
            _cardsMap = Sets.SelectMany(s => s.Cards).ToDictionary(c => c.Id, c => c);
        }
        
        public int Id { get; }
        public string Name { get; }
        public IEnumerable<SetConfig> Sets { get; }
        public string ImageUrl { get; }
        public string TitleLogoUrl { get; }
        public bool CraftingAvailable { get; }
        
        public bool HasCard(int id)
        {
            return _cardsMap.ContainsKey(id);
        }
        
        /// <summary>
        /// Throws KeyNotFoundException for an id not in the album; check HasCard first when the id
        /// may be foreign.
        /// </summary>
        public CardConfig GetCard(int id)
        {
            return _cardsMap[id];
        }
    }
}
