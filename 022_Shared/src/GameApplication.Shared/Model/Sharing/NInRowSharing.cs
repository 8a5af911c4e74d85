/*
 * Describes a run of matching symbols for sharing, with the count of rows chosen at construction.
 * The row count selects both the sharing event and the Facebook object name through two matching
 * switches, and only values 5 through 10 are accepted. The URL parameters do not depend on the row
 * count. User name and gift coupon are write-only and should be set before either sharing form is
 * built.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.GameSharing.API.Model
{
	public class NInRowSharing : ISharingWithUserName, ISharingWithGiftCoupon
	{
		private readonly int _rows;
		private string _giftCoupon;
		private string _userName;

		/// <summary>
		/// Rows is not checked here; a value outside 5..10 fails only later, when AsFacebookSharing
		/// runs or SharingEvent is read.
		/// </summary>
		public NInRowSharing(int rows, string evidenceToken)
		{
			_rows = rows;
			EvidenceToken = evidenceToken;
		}

		public FacebookSharing AsFacebookSharing()
		{
			var urlParameters = BuildUrlParameters();
			return new FacebookSharing("win", ResolveOgObjectDueToRows(_rows),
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
		/// The action is fixed to win, and the row count is not passed, so the same parameters
		/// serve every row value.
		/// </summary>
		private Dictionary<string, string> BuildUrlParameters()
		{
			return new Dictionary<string, string> {
				{ "action", "win" },
				{ "user_name", _userName },
				{ "coupon_token", _giftCoupon }
			};
		}

		/// <summary>
		/// Computed on every read, so it throws ArgumentOutOfRangeException for an unsupported row
		/// count.
		/// </summary>
		public SharingEvent SharingEvent => ResolveEventDueToRows(_rows);

		public string EvidenceToken { get; }

		public string GiftCoupon
		{
			set { _giftCoupon = value; }
		}

		public string UserName
		{
			set { _userName = value; }
		}

		/// <summary>
		/// Public and static so callers can find the event for a row count without an instance; for
		/// example, 7 gives SevenInRow and 4 throws.
		/// </summary>
		public static SharingEvent ResolveEventDueToRows(int rows)
		{
			switch (rows)
			{
				case 5:
					return SharingEvent.FiveInRow;
				case 6:
					return SharingEvent.SixInRow;
				case 7:
					return SharingEvent.SevenInRow;
				case 8:
					return SharingEvent.EightInRow;
				case 9:
					return SharingEvent.NineInRow;
				case 10:
					return SharingEvent.TenInRow;
				default:
					throw new ArgumentOutOfRangeException("rows");
			}
		}

		/// <link>https://developers.facebook.com/docs/reference/opengraph/#body</link>
		/// Overly general terms in this usage (e.g. movie) are going to be called out by spam classifiers and considered aggregators and rejected for publication.
		/// Object type name example: video.movie or my_app:level, where video and my_app are the app namespaces.
		private static string ResolveOgObjectDueToRows(int rows)
		{
			// Must accept the same row values as ResolveEventDueToRows; for example, 7 gives
			// seven_of_a_kind.
			switch (rows)
			{
				case 5:
					return "five_of_a_kind";
				case 6:
					return "six_of_a_kind";
				case 7:
					return "seven_of_a_kind";
				case 8:
					return "eight_of_a_kind";
				case 9:
					return "nine_of_a_kind";
				case 10:
					return "ten_of_a_kind";
				default:
					throw new ArgumentOutOfRangeException("rows");
			}
		}
	}
}
