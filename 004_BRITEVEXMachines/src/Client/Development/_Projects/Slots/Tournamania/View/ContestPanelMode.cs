namespace BRITEVEX.Machines.Tournamania.View
{
	public enum ContestPanelMode
	{
		Normal,
		NoContest,
		LevelIsNotEnough,
		Maintenance,
		ContestIsFull,
		SaIsForbidden,
		// names the in-game Tournamania controller uses
		ContestIsRunning = Normal,
		ContestIsNotRunning = NoContest
	}
}
