/*
 * Immutable pair of a cheat type label and its numeric value.
 */
namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	public struct JackpotCheatModel
	{
		public readonly string CheatType;

		public readonly int CheatValue;

		public JackpotCheatModel(string cheatType, int cheatValue)
		{
			CheatType = cheatType;
			CheatValue = cheatValue;
		}
	}
}
