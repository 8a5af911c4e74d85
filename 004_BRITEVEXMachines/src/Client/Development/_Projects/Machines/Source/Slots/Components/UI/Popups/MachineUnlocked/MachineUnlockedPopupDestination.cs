/*
 * Where the machine-unlocked popup sends the player: play now or lobby.
 */
namespace BRITEVEX.Machines.UI.Popups.MachineUnlocked
{
	public enum MachineUnlockedPopupDestination
	{
		PlayNow,
		BackToLobby
	}
}
