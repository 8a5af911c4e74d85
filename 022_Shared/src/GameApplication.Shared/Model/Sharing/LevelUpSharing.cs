/*
 * Describes a level-up for sharing, built from the reached level, a coin amount and an evidence
 * token. User name and gift coupon are write-only and are read when AsFacebookSharing or
 * AsSocialSharing builds its parameters, so they should be set first. Unlike the game-based
 * sharings, it carries no game name or id.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.GameSharing.API.Model
{
	public class LevelUpSharing : ISharingWithGiftCoupon, ISharingWithUserName
	{
		public static readonly SharingEvent Event = SharingEvent.LevelUp;

		private string _giftCoupon;
		private string _userName;

		private readonly long _level;
		private readonly double _coins;

		public LevelUpSharing(long level, double coins, string evidenceToken)
		{
			_level = level;
			_coins = coins;
			EvidenceToken = evidenceToken;
		}

		public FacebookSharing AsFacebookSharing()
		{
			var urlParameters = BuildUrlParameters();

			return new FacebookSharing("rise", "level_up", "games.celebrate", "games.victory", urlParameters);
		}

		public SocialSharing AsSocialSharing()
		{
			const string caption = "";
			const string message = "";
			var urlParameters = BuildUrlParameters();

			return new SocialSharing(caption, message, urlParameters);
		}

		/// <summary>
		/// The level is written with invariant culture, and the coins go through
		/// ToCommaSeparatedString.
		/// </summary>
		private Dictionary<string, string> BuildUrlParameters()
		{
			var result = new Dictionary<string, string>{
				{ "level", _level.ToString(CultureInfo.InvariantCulture) },
				{ "coins", _coins.ToCommaSeparatedString() },
				{ "user_name", _userName },
				{ "coupon_token", _giftCoupon }
			};

			return result;
		}

		public SharingEvent SharingEvent => Event;

		public string EvidenceToken { get; }

		public string GiftCoupon
		{
			set { _giftCoupon = value; }
		}

		public string UserName
		{
			set { _userName = value; }
		}
	}
}
