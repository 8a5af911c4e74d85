/*
 * Describes finishing a round of free spins for sharing, built from the win amount, the spin count
 * and an evidence token given at construction. Game name, user name and gift coupon are write-only
 * setters; they are read only when AsFacebookSharing or AsSocialSharing builds the URL parameters,
 * so they should be assigned first. Both sharing forms use the same parameter dictionary, and the
 * social form has an empty caption and message.
 */
using System.Collections.Generic;
using Evtero.Ext;
using SYDENOR.Common.Logging;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.GameSharing.API.Model
{
	public class CompleteFreeSpinsSharing : ISharingWithGiftCoupon, ISharingWithUserName, ISharingWithGameName
	{
		public static readonly SharingEvent Event = SharingEvent.CompleteFreeSpins;

		private readonly double _winAmount;
		private readonly int _freeSpinsCount;
		private string _userName;
		private string _gameName;
		private string _giftCoupon;

		public CompleteFreeSpinsSharing(double winAmount, int freeSpinsCount, string evidenceToken)
		{
			EvidenceToken = evidenceToken;
			_winAmount = winAmount;
			_freeSpinsCount = freeSpinsCount;
		}

		public FacebookSharing AsFacebookSharing()
		{
			var urlParameters = BuildUrlParameters();
			return new FacebookSharing("complete", "free_spins",
				"games.celebrate", "games.victory",
				urlParameters);
		}

		public SocialSharing AsSocialSharing()
		{
			const string caption = "";
			const string message = "";
			var urlParameters = BuildUrlParameters();

			return new SocialSharing(caption, message, urlParameters);
		}

		/// <summary>
		/// The spin count is formatted the same way as the amount. Fields that are never set are
		/// passed as null values.
		/// </summary>
		private Dictionary<string, string> BuildUrlParameters()
		{
			return new Dictionary<string, string> {
				{ "amount", _winAmount.ToCommaSeparatedString() },
				{ "count", _freeSpinsCount.ToCommaSeparatedString() },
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
	}
}
