/*
 * Package card-type entry: the inherited rareness and counts plus a type name string.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class CardTypeDto : InfoDtoBase
    {
        public string typeName;
    }
}
