/*
 * Builds share payloads for a star dice bonus. The Facebook form and the generic social form both
 * carry the same single amount parameter, built fresh from the amount given at construction.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Sharing.API.Model.Facebook;
using BRITEVEX.Sharing.API.Model.Social;

namespace BRITEVEX.Arena.Arena.StarDiceBonus.Model
{
    public class StarDiceBonusSharing : ISharing, IFacebookSharingContentProvider, ISocialSharingContentProvider
    {
        private readonly double _amount;

        public StarDiceBonusSharing(double amount)
        {
            _amount = amount;
        }

        public FacebookSharing AsFacebookSharing()
        {
            var parameters = BuildUrlParameters();

            // Four fixed strings go to FacebookSharing ahead of the parameters; that type defines
            // what each one means.
            return new FacebookSharing(
                "roll",
                "dice",
                "games.celebrate",
                "games.victory",
                parameters);
        }

        public SocialSharing AsSocialSharing()
        {
            var parameters = BuildUrlParameters();
            var imageUrl = string.Empty;
            var description = string.Empty;

            return new SocialSharing(imageUrl, description, parameters);
        }

        /// <summary>
        /// Returns a new dictionary on each call with one key, amount, formatted by
        /// ToCommaSeparatedString.
        /// </summary>
        private Dictionary<string, string> BuildUrlParameters()
        {
            return new Dictionary<string, string>
            {
                {"amount", _amount.ToCommaSeparatedString()}
            };
        }

        /// <summary>
        /// Tags these payloads with the StarDice sharing event.
        /// </summary>
        public SharingEvent SharingEvent => SharingEvent.StarDice;
    }
}
