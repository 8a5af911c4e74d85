/*
 * Describes a bonus game win for sharing, and turns the coin amount plus user, game and coupon
 * details into URL parameters for Facebook or generic social sharing. Coins and the evidence token
 * are fixed at construction. User name, game name, game id and gift coupon are write-only and
 * should be set before AsFacebookSharing or AsSocialSharing, because BuildUrlParameters reads them
 * at call time.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero.Ext;
using SYDENOR.Common.Logging;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.GameSharing.API.Model
{
	public class BonusGameSharing : ISharingWithGiftCoupon, ISharingWithUserName, ISharingWithGameName, ISharingWithGameId
	{
		public static readonly SharingEvent Event = SharingEvent.BonusGame;

		private readonly double _coins;

		private string _userName;
		private string _gameName;
		private string _giftCoupon;
		private int _gameId;

		public BonusGameSharing(double coins, string evidenceToken)
		{
			_coins = coins;
			EvidenceToken = evidenceToken;
		}

		public FacebookSharing AsFacebookSharing()
		{
			var urlParameters = BuildUrlParameters();
			return new FacebookSharing("master", "bonus_game", "games.celebrate", "games.victory", urlParameters);
		}

		public SocialSharing AsSocialSharing()
		{
			const string caption = "";
			const string message = "";
			var urlParameters = BuildUrlParameters();

			return new SocialSharing(caption, message, urlParameters);
		}

		/// <summary>
		/// The amount appears twice: once through ToCommaSeparatedString under amount, and once as
		/// an invariant-culture number under coins. Unset strings go in as null and an unset game
		/// id as 0.
		/// </summary>
		private Dictionary<string, string> BuildUrlParameters()
		{
			return new Dictionary<string, string> {
				{ "amount", _coins.ToCommaSeparatedString() },
				{ "coins", _coins.ToString(CultureInfo.InvariantCulture) },
				{ "machine_id", _gameId.ToString(CultureInfo.InvariantCulture) },
				{ "game", _gameName },
				{ "user_name", _userName },
				{ "coupon_token", _giftCoupon }
			};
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


		public string GameName
		{
			set { _gameName = value; }
		}

		public int GameId
		{
			set { _gameId = value; }
		}
	}
}
