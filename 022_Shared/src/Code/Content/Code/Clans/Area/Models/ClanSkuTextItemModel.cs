/*
 * Immutable pair of title and description text; Empty holds two empty strings as a non-null
 * placeholder.
 */
namespace BRITEVEX.Clans.API.Model
{
    public class ClanSkuTextItemModel
    {
        public static readonly ClanSkuTextItemModel Empty = new ClanSkuTextItemModel(string.Empty, string.Empty);
        public string TitleText { get; }
        public string DescriptionText { get; }

        public ClanSkuTextItemModel(string titleText, string descriptionText)
        {
            TitleText = titleText;
            DescriptionText = descriptionText;
        }
    }
}
