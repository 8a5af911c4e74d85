/*
 * Enumerates stamp kinds; Regular is first, so it is the default value.
 */
namespace BRITEVEX.StampCards.Api
{
    public enum StampType
    {
        Regular,
        Golden
    }
}
