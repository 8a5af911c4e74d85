namespace BRITEVEX.Machines.UI.Panels
{
	internal enum MachineBottomPanelSpinButtonState
	{
		Spin,
		Stop,
		Skip,
		AutospinStop
	}
}
