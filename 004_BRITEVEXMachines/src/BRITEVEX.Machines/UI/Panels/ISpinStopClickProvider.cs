/*
 * Contract with a single parameterless Click action for implementers to perform.
 */
namespace BRITEVEX.Machines.UI.Panels
{
	public interface ISpinStopClickProvider
	{
		void Click();
	}
}
