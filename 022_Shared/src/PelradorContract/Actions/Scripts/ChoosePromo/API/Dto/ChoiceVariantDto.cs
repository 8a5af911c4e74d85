/*
 * One selectable poll option, with its numeric ID, a type and three URL strings.
 */
namespace BRITEVEX.ChoosePromo.API.Dto
{
    public class ChoiceVariantDto
    {
        public int id;
        public string type;
        public string thumbnailUrl;
        public string descriptionUrl;
        public string submittedUrl;
    }
}
