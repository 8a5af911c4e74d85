/*
 * Gives read-only access to the login mode aware view a holder keeps.
 */
namespace BRITEVEX.CommonViews.Popups.Social.Contracts
{
    public interface IConnectToLoginModeViewHolder
    {
        IConnectToLoginModeAware View { get; }
    }
}
