/*
 * Four states of the bottom panel's spin button: spin, stop, skip or auto-spin stop.
 */
namespace BRITEVEX.Machines.UI.Panels
{
	public enum MachineBottomPanelSpinButtonState
	{
		Spin,
		Stop,
		Skip,
		AutospinStop
	}
}
