/*
 * Marker interface with no members; a type takes part simply by implementing it.
 */
namespace BRITEVEX.CommonViews.Popups.Social
{
    public interface IConnectToLoginModeAware
    {
    }
}
