/*
 * Describes a machine jackpot hit for sharing. It implements plain ISharing with no gift coupon or
 * evidence token, and reports the Giftless event. The win amount and a jackpot name template are
 * fixed at construction, while user name, game name and game id are set afterwards and read when
 * either sharing form builds its parameters.
 */
using System.Collections.Generic;
using Evtero.Ext;
using SYDENOR.Common.Logging;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.GameSharing.API.Model
{
	public class MachineJackpotSharing : ISharing, ISharingWithUserName, ISharingWithGameName, ISharingWithGameId
	{
		private readonly double _winAmount;
		private readonly string _jackpotNameTemplate;

		private string _userName;
		private string _gameName;
		private int _gameId;

		public MachineJackpotSharing(double winAmount, string jackpotNameTemplate)
		{
			_winAmount = winAmount;
			_jackpotNameTemplate = jackpotNameTemplate;
		}

		public FacebookSharing AsFacebookSharing()
		{
			var urlParameters = BuildUrlParameters();
			return new FacebookSharing("hit", "jackpot",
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
		/// The jp_name parameter formats the template with the game id as argument {0}, so GameId
		/// should be set first; otherwise 0 is used. A null template makes string.Format throw.
		/// </summary>
		private Dictionary<string, string> BuildUrlParameters()
		{
			return new Dictionary<string, string> {
				{ "jp_name",  string.Format(_jackpotNameTemplate, _gameId) },
				{ "amount", _winAmount.ToCommaSeparatedString() },
				{ "user_name", _userName },
				{ "game", _gameName }
			};
		}

		/// <summary>
		/// The event is fixed and not taken from a static field, which matches the absence of a
		/// coupon.
		/// </summary>
		public SharingEvent SharingEvent => SharingEvent.Giftless;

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
