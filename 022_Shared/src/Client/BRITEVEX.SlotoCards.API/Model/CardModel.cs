/*
 * Client-side card that joins fixed catalogue data, set in the constructor (id, set, album,
 * rareness, type, texts), with mutable per-user state such as Count, IsNew, IsAvailable, frame
 * color and the ace mini-games attached to it. The type flags all derive from CardType, and
 * IsV2Card compares AlbumId with the V2 minimum supported album. Ace games live in a list that
 * AddAceGame appends to and TryRemoveAceGame removes from by game id, with GetAceGameModel
 * exposing the first. ShallowClone rebuilds the card from its constructor values and shares
 * AceGames and LinkedCard, while IsAvailable and BingoIndicationType start at their defaults on
 * the clone.
 */
using Evtero;
using BRITEVEX.SlotoCardsV2.API.Model;
using BRITEVEX.Wall.API.WallTrade.Models;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class CardModel : IWallTradeFeatureIconModel
    {
        /// <summary>
        /// Empty sentinel: id 0, Unknown type, Aqua frame and Empty fullness.
        /// </summary>
        public static readonly CardModel Empty = new CardModel(0, string.Empty, false, 0, 0, 0, 
            string.Empty, false, 0, string.Empty, Color.Aqua, SlotoCardType.Unknown, string.Empty, SlotoCardModelFullness.Empty);

        /// <summary>
        /// Light grey (202, 202, 202) frame color; the field is static and assignable, so a change
        /// affects every reader.
        /// </summary>
        public static Color DisabledFrameColor = new Color(202, 202, 202);
        
        public readonly int Id;

        public readonly int SetId;

        public readonly int AlbumId;

        public readonly bool IsTradable;

        public readonly string Name;

        public readonly int Rareness;

        public readonly string ImageUrl;

        public readonly string DidYouKnow;

        public readonly SlotoCardType CardType;

        public readonly string AceHowToGet;

        public readonly SlotoCardModelFullness ModelFullness;

        public bool IsAvailable;

        public BingoCardIndicationType BingoIndicationType;

        public int Count;
        
        public bool IsNew;
        
        public List<AceMiniGameShortModel> AceGames = new List<AceMiniGameShortModel>();
        
        public Color FrameColor;

        public CardModel(int id, string name, bool isNew, int rareness, int setId, int albumId, string imageUrl, bool isTradable, int count, string didYouKnow, Color frameColor, SlotoCardType slotoCardType, string howToGet, SlotoCardModelFullness modelFullness)
        {
            Id = id;
            Name = name;
            IsNew = isNew;
            Rareness = rareness;
            SetId = setId;
            AlbumId = albumId;
            ImageUrl = imageUrl;
            IsTradable = isTradable;
            Count = count;
            DidYouKnow = didYouKnow;
            FrameColor = frameColor;
            CardType = slotoCardType;
            AceHowToGet = howToGet;
            ModelFullness = modelFullness;
        }

        public bool IsAceCard => CardType == SlotoCardType.Ace;
        
        /// <summary>
        /// GoldBonus cards also count as gold, so this is true for both Gold and GoldBonus types.
        /// </summary>
        public bool IsGoldCard => CardType == SlotoCardType.Gold || IsGoldBonus;

        public bool IsShinyCard => CardType == SlotoCardType.Shiny;
        
        public bool IsGoldBonus => CardType == SlotoCardType.GoldBonus;
        
        public bool IsPuzzleCard => CardType == SlotoCardType.Puzzle;

        /// <summary>
        /// The comparison is inclusive: an album id equal to the minimum counts as V2.
        /// </summary>
        public bool IsV2Card => AlbumId >= SlotoCardsV2Settings.MinimumSupportedAlbum;

        public CardModel LinkedCard
        { get; set; }
        
        /// <summary>
        /// All three must hold: an ace type, available to the user, and at least one attached game.
        /// </summary>
        public bool IsAvailableAceWithGames => IsAceCard && IsAvailable && AceGames.Count > 0;

        /// <summary>
        /// Falls back to AceMiniGameShortModel.Empty rather than null when no game is attached.
        /// </summary>
        public AceMiniGameShortModel GetAceGameModel => AceGames.Count > 0 ? AceGames.First() : AceMiniGameShortModel.Empty;
        
        /// <summary>
        /// No duplicate check: adding the same game id twice stores two entries.
        /// </summary>
        public void AddAceGame(AceMiniGameShortModel game)
        {
            AceGames.Add(game);
        }

        /// <summary>
        /// Removes only the first entry whose GameId matches; returns false and leaves the list
        /// untouched when none does.
        /// </summary>
        public bool TryRemoveAceGame(string gameId)
        {
            var cardToRemove = AceGames.FirstOrDefault(x => x.GameId == gameId);
            if (cardToRemove != null)
            {
                // AceMiniGameShortModel does not override equality, so IndexOf finds the very
                // instance FirstOrDefault returned.
                var index = AceGames.IndexOf(cardToRemove);
                AceGames.RemoveAt(index);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// The clone shares the AceGames list, so AddAceGame or TryRemoveAceGame on either copy
        /// shows through both.
        /// </summary>
        public CardModel ShallowClone()
        {
            return new CardModel(Id, Name, IsNew, Rareness, SetId, AlbumId, ImageUrl, IsTradable, Count, DidYouKnow, FrameColor, CardType, AceHowToGet, ModelFullness)
            {
                AceGames = AceGames,
                LinkedCard = LinkedCard
            };
        }
    }
}
