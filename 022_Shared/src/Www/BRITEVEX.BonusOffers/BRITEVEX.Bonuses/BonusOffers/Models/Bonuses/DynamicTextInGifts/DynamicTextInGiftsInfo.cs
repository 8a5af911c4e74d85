/*
 * Bonus info carrying a message template, an image URL, a sender name and a static name; the
 * constants hold the first three field names as strings.
 */
namespace BRITEVEX.Bonuses.API.Models.DynamicTextInGifts {

    public class DynamicTextInGiftsInfo : BonusInfoBase {

        public const string MessageFieldName = "messageTemplate";

        public const string ImageFieldName = "imageUrl";

        public const string SenderFieldName = "senderName";

        public string messageTemplate;

        public string imageUrl;

        public string senderName;

        public string staticName;

    }

}
