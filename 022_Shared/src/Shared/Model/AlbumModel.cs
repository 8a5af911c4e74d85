/*
 * Album holding its sets of cards, bundle rewards and display templates, with two lookup tables
 * built once in the constructor: cards by id across all sets, and bundle rewards by SKU id. Card
 * lookup, duplicate queries and ace counts read the card table, while set lookup, completion and
 * HasAceGame walk Sets. The tables are built only in the constructor, so they mirror Sets and
 * BundleRewards as they were then, while per-user fields on the shared CardModel instances, such
 * as Count and IsAvailable, are read live.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Utils;
using SYDENOR.Common.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AlbumModel
    {
        /// <summary>
        /// IsEmpty compares by reference with this instance, so an album built with the same values
        /// is not Empty.
        /// </summary>
        public static readonly AlbumModel Empty = new AlbumModel(-1, string.Empty, Array<SlotoCardsBundleReward>.Empty, Array<SetModel>.Empty, string.Empty, string.Empty, false, SlotoCardModelFullness.Empty);
        
        public readonly int Id;

        public readonly string Name;
        
        public readonly SetModel[] Sets;
        
        public readonly string BackgroundAndCoverUrlTemplate;
        
        public readonly string TitleLogoUrlTemplate;
        
        public readonly bool CraftingAvailable;
        
        public readonly SlotoCardsBundleReward[] BundleRewards;

        public readonly SlotoCardModelFullness ModelFullness;
        
        public double Reward;
        
        private Dictionary<int, CardModel> _cardsDictionary;

        private Dictionary<int, SlotoCardsBundleReward> _rewardsDictionary;
        
        public AlbumModel(int id, string name, 
            SlotoCardsBundleReward[] bundleRewards, 
            SetModel[] sets, 
            string backgroundAndCoverUrlTemplate, 
            string titleLogoUrlTemplate, 
            bool craftingAvailable,
            SlotoCardModelFullness modelFullness)
        {
            Id = id;
            Name = name;
            Sets = sets;
            BackgroundAndCoverUrlTemplate = backgroundAndCoverUrlTemplate;
            TitleLogoUrlTemplate = titleLogoUrlTemplate;
            CraftingAvailable = craftingAvailable;
            BundleRewards = bundleRewards;
            ModelFullness = modelFullness;
            InitCardsDictionary();
            InitRewardsDictionary();
        }

        /// <summary>
        /// Flattens every set's cards into one table; Dictionary.Add throws if two cards share an
        /// id, even across sets, and a null Sets or Cards array throws too.
        /// </summary>
        private void InitCardsDictionary()
        {
            _cardsDictionary = new Dictionary<int, CardModel>();
            var setLength = Sets.Length;
            for (var i = 0; i < setLength; i++)
            {
                var cardsCount = Sets[i].Cards.Length;
                for (var j = 0; j < cardsCount; j++)
                {
                    var cardModel = Sets[i].Cards[j];
                    _cardsDictionary.Add(cardModel.Id, cardModel);
                }
            }
        }

        /// <summary>
        /// A null BundleRewards is skipped by the null-conditional call, which leaves the table
        /// empty; a repeated SkuId makes Dictionary.Add throw.
        /// </summary>
        private void InitRewardsDictionary()
        {
            _rewardsDictionary = new Dictionary<int, SlotoCardsBundleReward>();
            
            BundleRewards?.Each(reward => _rewardsDictionary.Add(reward.SkuId, reward));
        }
        
        public bool HasCard(int cardId)
        {
            return _cardsDictionary.ContainsKey(cardId);
        }

        /// <summary>
        /// Returns null, not CardModel.Empty, for an unknown id.
        /// </summary>
        public CardModel FindCard(int cardId)
        {
            _cardsDictionary.TryGetValue(cardId, out var card);
            return card;
        }

        /// <summary>
        /// Linear search over Sets; returns null when no set has that id.
        /// </summary>
        public SetModel FindSet(int setId)
        {
            return Sets.FirstOrDefault(set => set.Id == setId);
        }

        /// <summary>
        /// Returns null when no bundle reward has that SKU id.
        /// </summary>
        public SlotoCardsBundleReward FindReward(int skuId)
        {
            _rewardsDictionary.TryGetValue(skuId, out var reward);
            
            return reward;
        }

        /// <summary>
        /// Complete when every set's available count equals its card total; an album with no sets
        /// counts as complete because All is true on an empty sequence.
        /// </summary>
        public bool IsAlbumComplete()
        {
            return Sets.All(set => set.CardsAvailableCount == set.Cards.Length);
        }
        
        public bool IsEmpty => this == Empty;
        
        /// <summary>
        /// AceEnabled looks at the configured cards whether owned or not, while HasAceGame defers
        /// to the sets.
        /// </summary>
        public bool AceEnabled => _cardsDictionary.Values.Any(card => card.IsAceCard);
        public bool HasAceGame => Sets.Any(set => set.HasAceGame);

        /// <summary>
        /// A duplicate is any card with Count above 1; a count of 1 is a single copy.
        /// </summary>
        public bool HasCardDuplicates()
        {
            return _cardsDictionary.Values.Any(card => card.Count > 1);
        }
        
        /// <summary>
        /// Sorted by rareness ascending; OrderBy is stable, so cards of equal rareness keep the
        /// table's enumeration order.
        /// </summary>
        public CardModel[] GetDuplicateCards()
        {
            return _cardsDictionary.Values
                .Where(card => card.Count > 1)
                .OrderBy(card => card.Rareness)
                .ToArray();
        }

        /// <summary>
        /// Only tradable duplicates, sorted by card id, unlike GetDuplicateCards, which sorts by
        /// rareness.
        /// </summary>
        public CardModel[] GetTradableDuplicates()
        {
            return _cardsDictionary.Values
            .Where(card => card.Count > 1 && card.IsTradable)
            .OrderBy(card => card.Id)
            .ToArray();
        }

        /// <summary>
        /// Counts every ace card in the album, owned or not.
        /// </summary>
        public int GetTotalAceCardConfigCount()
        {
            return _cardsDictionary.Values.Count(card => card.IsAceCard);
        }
        
        /// <summary>
        /// Counts ace cards the user has available: with 5 ace cards of which 2 are available, this
        /// gives 2 and GetTotalAceCardConfigCount gives 5.
        /// </summary>
        public int GetUserUniqueAceCardCount()
        {
            return _cardsDictionary.Values.Count(card => card.IsAceCard && card.IsAvailable);
        }
    }
}
