/*
 * Deserialised package entry: inherited counts, a package id and its card types.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PackageInfoDto : InfoDtoBase
    {
        public long packageId;
        public CardTypeDto[] cardTypes;
    }
}
