/*
 * Sharing payload for a promotion. It can be built from a bare GamePromotion, from a
 * PromotionModel converted to PromotionInfo, or from a PromotionInfo. PromoTypeString turns it
 * into a lowercase type name, and the piggy subclass adds a percentage.
 */
using BRITEVEX.Shared.API.Model.Lobby.Promotions;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class SpecialPromotionSharing : SharingBase
	{
		/// <summary>
		/// Stays null when built from a bare GamePromotion; PromoTypeString then returns an empty
		/// string for promotions other than the two named ones.
		/// </summary>
		private readonly PromotionInfo _promoInfo;
		private readonly GamePromotion _gamePromotion;

		public SpecialPromotionSharing(GamePromotion gamePromotion)
		{
			_gamePromotion = gamePromotion;
		}

		public SpecialPromotionSharing(BRITEVEX.Promotions.Model.PromotionModel promoModel)
			: this(new PromotionInfo
			{
				id = (GamePromotion) (int) promoModel.Id,
				type = promoModel.Type,
				due = promoModel.Expiration,
				active = promoModel.IsActive
			})
		{
		}

		public SpecialPromotionSharing(PromotionInfo promoInfo)
		{
			_promoInfo = promoInfo;
			_gamePromotion = promoInfo.id;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.SpecialPromotion; }
		}

		public GamePromotion PromoType
		{
			get { return _gamePromotion; }
		}

		public string PromoTypeString
		{
			get
			{
				if (PromoType == GamePromotion.TwoWhiteWedges)
				{
					return "two_white_wedges";
				}
				else if (PromoType == GamePromotion.CollectAll)
				{
					return "collect_all";
				}

				// The two promotions above have fixed names. Otherwise the info's type is
				// lowercased, for example "ABC" gives "abc", and a missing info or type gives an
				// empty string.
				if (_promoInfo == null || string.IsNullOrEmpty(_promoInfo.type))
				{
					return string.Empty;
				}

				return _promoInfo.type.ToLower();
			}
		}
	}

	public sealed class SpecialPiggyPromotionSharing : SpecialPromotionSharing
	{
		public double Percentage;

		public SpecialPiggyPromotionSharing(PromotionInfo promoInfo, double percentage)
			: base(promoInfo)
		{
			Percentage = percentage;
		}
	}
}
