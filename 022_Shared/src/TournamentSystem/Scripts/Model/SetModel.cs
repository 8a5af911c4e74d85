/*
 * Holds one set of an album: its cards, the URL templates for its art, and reward values that are
 * assigned after construction. The constructor fixes identity and cards; Reward,
 * SetBenefitPercent, BundleRewards, BrandedBadgeUrl and CardsAvailableCount stay mutable. The
 * query members all work over the Cards array.
 */
using System.Linq;

namespace BRITEVEX.SlotoCards.API.Model
{
	/// <summary> Sloto-card set model. </summary>
	public class SetModel
	{
		public readonly string TitleLogoUrlTemplate;
		public readonly string BackgroundUrlTemplate;
		public readonly string ImageUrlTemplate;
		public double Reward;
		public int SetBenefitPercent;
		public SlotoCardsBundleReward[] BundleRewards;
		public readonly int Id;
		public readonly string Name;
		public readonly bool IsBranded;
		public string BrandedBadgeUrl;
		public readonly CardModel[] Cards;
		public readonly int AlbumId;
		public readonly SlotoCardsSetType SetType;
		public readonly SlotoCardModelFullness  ModelFullness;
		/// <summary>
		/// Starts at 0 and is not set by the constructor, so IsFinished depends on code that
		/// updates it.
		/// </summary>
		public int CardsAvailableCount;

		public SetModel(int id, string name, string titleLogoUrlTemplate, string backgroundUrlTemplate, string imageUrl, bool branded, CardModel[] cards, int albumId, SlotoCardsSetType setType, SlotoCardModelFullness fullness)
		{
			TitleLogoUrlTemplate  = titleLogoUrlTemplate;
			BackgroundUrlTemplate = backgroundUrlTemplate;
			// The imageUrl argument is stored as ImageUrlTemplate.
			ImageUrlTemplate = imageUrl;
			Id                    = id;
			Name                  = name;
			IsBranded             = branded;
			Cards                 = cards;
			AlbumId               = albumId;
			SetType = setType;
			ModelFullness = fullness;
		}

		/// <summary>
		/// Compares the count to the array length: with 9 cards, a count of 9 gives true and 8
		/// gives false; a set with no cards is finished from the start, since 0 equals 0.
		/// </summary>
		public bool IsFinished => CardsAvailableCount == Cards.Length;

		/// <summary>
		/// True as soon as any card reports IsAvailableAceWithGames; an empty set gives false.
		/// </summary>
		public bool HasAceGame => Cards.Any(card => card.IsAvailableAceWithGames);

		public bool HasCard(int cardId)
		{
			return FindCard(cardId) != null;
		}

		public CardModel FindCard(int cardId)
		{
			// Returns the first card with a matching id, or the default when none matches; HasCard
			// compares this result with null.
			return Cards.FirstOrDefault(c => c.Id == cardId);
		}

		public void SetBrandedBadgeUrl(string brandedBadgeUrl)
		{
			BrandedBadgeUrl = brandedBadgeUrl;
		}
	}
}
