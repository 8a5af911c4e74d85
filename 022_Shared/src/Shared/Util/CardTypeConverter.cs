/*
 * Two-way mapping between server card type strings and SlotoCardType, backed by one dictionary of
 * six entries filled in the constructor.
 */
using BRITEVEX.SlotoCards.API.Model;
using System.Collections.Generic;

namespace BRITEVEX.SlotoCards.API.Util
{
    public class CardTypeConverter
    {
        private readonly Dictionary<string, SlotoCardType> _map;
        
        public CardTypeConverter()
        {
            _map = new Dictionary<string, SlotoCardType>();
            _map.Add("SIMPLE", SlotoCardType.Simple);
            _map.Add("GOLD", SlotoCardType.Gold);
            _map.Add("GOLD_BONUS", SlotoCardType.GoldBonus);
            _map.Add("ACE", SlotoCardType.Ace);
            _map.Add("PUZZLE", SlotoCardType.Puzzle);
            _map.Add("SHINY", SlotoCardType.Shiny);
        }
        
        /// <summary>
        /// Exact, case-sensitive match: "ACE" maps to Ace, but "ace" or any unlisted string yields
        /// Unknown. A null argument makes ContainsKey throw.
        /// </summary>
        public SlotoCardType ConvertToCardType(string cardType)
        { 
            if(_map.ContainsKey(cardType))
            {
                return _map[cardType];
            }
            
            return SlotoCardType.Unknown;
        }
        
        /// <summary>
        /// Reverse lookup scans the keys; each enum value appears once, so the first match is the
        /// only one, and a value not in the table, such as Unknown, gives an empty string.
        /// </summary>
        public string ConvertToString(SlotoCardType cardType)
        {
            foreach (var key in _map.Keys)
            {
                if(_map[key] == cardType)
                {
                    return key;
                }
            }
            
            return string.Empty;
        }
    }
}
