/*
 * Immutable popup outcome: the chosen cheat plus a flag saying whether it passed validation and
 * should be sent.
 */
namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	public struct JackpotCheatPopupResult
	{
		private readonly JackpotCheatModel _cheatModel;

		private readonly bool _doSendCheat;

		public JackpotCheatModel CheatModel => _cheatModel;

		public bool DoSendCheat => _doSendCheat;

		public JackpotCheatPopupResult(JackpotCheatModel cheatModel, bool doSendCheat)
		{
			_cheatModel = cheatModel;
			_doSendCheat = doSendCheat;
		}
	}
}
