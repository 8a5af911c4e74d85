/*
 * Computes a fan layout for a hand of cards and orders card ids for display. Calculate takes a
 * 1-based position and the card count and returns position, angle, uniform scale and draw order.
 * Cards alternate right and left of a middle point, and pairs further out sit lower, tilt more and
 * shrink. With an odd count, card 1 sits alone at the centre. CalculateAndSort ranks card ids by
 * type priority times stars taken from the album config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.ShinyWand.Album.Model;

namespace BRITEVEX.ShinyWand.View.ChooseForMe.Card.Calculator
{
    public class ShinyWandCardsPositionsCalculator
    { 
        private const int FirstCard = 1;
        /// <summary>
        /// Per pair step for angle, vertical drop (as a fraction of card height) and scale shrink,
        /// applied once for each pair away from the centre.
        /// </summary>
        private const int AngleStep = 5;
        private const float NoCardShift = 0;
        private const float HalfCardShift = 0.5f;
        /// <summary>
        /// Caps the horizontal step between pairs at 0.4 card widths. With middlePoint 300 and
        /// width 200, 300/2/200 is 0.75, which is capped to 0.4.
        /// </summary>
        private const float MaximumSideCardShift = 0.4f;
        private const float VerticalShift = 0.05f;
        private const float ScaleStep = 0.05f;
        
        private const int UnknownTypePriority = 1;
        
        
        /// <summary>
        /// Lookups use the default case-sensitive comparer, so a type such as "Gold" falls back to
        /// UnknownTypePriority.
        /// </summary>
        private readonly Dictionary<string, int> _cardTypePriority = new Dictionary<string, int>()
        {
            {"ACE", 1000},
            {"GOLD", 100},
            {"SIMPLE", 10},
        }; 

        /// <summary>
        /// An even amount uses position directly with a half-card offset. For 4 cards of width w:
        /// position 1 sits at mid+0.5w, position 2 at mid-0.5w, and 3 and 4 at ±(0.5+cardsShift)w.
        /// An odd amount centres position 1 and shifts the others by one, with no half offset. For
        /// 5 cards, position 2 sits at mid+cardsShift·w and position 3 at mid-cardsShift·w.
        /// </summary>
        public ShinyWandCardsPositionsData Calculate(int position, int amount, int middlePoint, Size size)
        {
            var cardWidth = size.Width;
            var cardsShift = Math.Min(MaximumSideCardShift, middlePoint / 2f / cardWidth);
            float xPosition = amount % 2 == 0
                ? CalculateXForPosition(position, middlePoint, cardsShift, cardWidth, HalfCardShift)
                : position == FirstCard
                    ? middlePoint
                    : CalculateXForPosition(position + 1, middlePoint, cardsShift, cardWidth, NoCardShift);

            var cardHeight = size.Height;
            float yPosition = amount % 2 == 0
                ? CalculateYForPosition(position, cardHeight)
                : position == FirstCard
                    ? NoCardShift
                    : CalculateYForPosition(position + 1, cardHeight);
            
            float angle = amount % 2 == 0
                ? CalculateAngleForPosition(position)
                : position == FirstCard
                    ? NoCardShift
                    : CalculateAngleForPosition(position + 1);
            
            float scale = amount % 2 == 0
                ? CalculateScaleForPosition(position)
                : position == FirstCard
                    ? 1f
                    : CalculateScaleForPosition(position + 1);
            
            // Earlier positions get larger values. With 5 cards, position 1 gets 4 and position 5
            // gets 0.
            int drawOrder = amount - position;
            
            return new ShinyWandCardsPositionsData(new Vector2D(xPosition, yPosition), angle, new Vector2D(scale, scale),
                drawOrder);
        }

        /// <summary>
        /// Odd positions go right of the middle point and even ones go left. The (position-1)/2 and
        /// (position-2)/2 terms give the pair index, so 3 and 4 both get pair 1.
        /// </summary>
        private float CalculateXForPosition(int position, int middlePoint, float cardsShift, int cardWidth, float shiftCoefficient)
        {
            return position % 2 != 0
                ? middlePoint + (shiftCoefficient + (position - 1) / 2f * cardsShift) * cardWidth
                : middlePoint - (shiftCoefficient + (position - 2) / 2f * cardsShift) * cardWidth;
        }

        private float CalculateYForPosition(int position, int cardHeight)
        {
            return position % 2 != 0 
                ? (position - 1) / 2f * VerticalShift * cardHeight
                : (position - 2) / 2f * VerticalShift * cardHeight;
        }
        
        /// <summary>
        /// Mirrored tilt: position 3 gives 5 and position 4 gives -5, while positions 1 and 2 stay
        /// at 0.
        /// </summary>
        private float CalculateAngleForPosition(int position) 
        {
            return position % 2 != 0 
                ? (position - 1) / 2f * AngleStep 
                : (position - 2) / -2f * AngleStep;
        }
        
        /// <summary>
        /// Positions 1 and 2 keep scale 1, positions 3 and 4 get 0.95, and positions 5 and 6 get
        /// 0.9.
        /// </summary>
        private float CalculateScaleForPosition(int position) 
        {
            return position % 2 != 0 
                ? 1f - (position - 1) / 2f * ScaleStep
                : 1f - (position - 2) / 2f * ScaleStep;
        }

        /// <summary>
        /// Ids found in the config come first, ranked by priority times stars, so an ACE with 2
        /// stars (2000) beats a GOLD with 5 stars (500). Ids missing from the config come next
        /// through Concat. Distinct then drops repeats, including an id that appears in several
        /// sets.
        /// </summary>
        public int[] CalculateAndSort(int[] cards, AlbumStateAndConfig albumConfig)
        {
            return albumConfig.Config.Sets
                .SelectMany(set => set.Cards.Where(card => cards.Contains(card.CardId)))
                .OrderByDescending(cardConfig =>
                    (_cardTypePriority.ContainsKey(cardConfig.Type)
                        ? _cardTypePriority[cardConfig.Type]
                        : UnknownTypePriority) * cardConfig.Stars)
                .Select(config => config.CardId)
                .Concat(cards)
                .Distinct()
                .ToArray();
        }
    }
    
    /// <summary>
    /// Immutable result of Calculate. Scale holds the same value on both axes.
    /// </summary>
    public class ShinyWandCardsPositionsData
    {
        public readonly Vector2D Position;
        public readonly float Angle;
        public readonly Vector2D Scale;
        public readonly int DrawOrder;
        
        public ShinyWandCardsPositionsData(Vector2D position, float angle, Vector2D scale, int drawOrder)
        {
            Position = position;
            Angle = angle;
            Scale = scale;
            DrawOrder = drawOrder;
        }
    }
}
