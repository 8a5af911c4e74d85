/*
 * Panel modes; ContestIsRunning and ContestIsNotRunning alias Normal and NoContest, sharing their
 * values.
 */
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
		ContestIsRunning = Normal,
		ContestIsNotRunning = NoContest
	}
}
