/*
 * Lists the two ways an arena banner update can act: adding or removing.
 */
namespace BRITEVEX.Arena.Arena.Events
{
    public enum ArenaBannersUpdateAction
    {
        Add,
        Remove
    }
}
