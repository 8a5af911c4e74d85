/*
 * Supplies the title, message and button text for a force-update prompt.
 */
namespace BRITEVEX.CommonViews.Init
{
	public interface ICommonConfigTextResources
	{
		string ForceUpdateMsgTitle { get; }
		
		string ForceUpdateMsg { get; }
		
		string ForceUpdateMsgButtonTitle { get; }
	}
}
