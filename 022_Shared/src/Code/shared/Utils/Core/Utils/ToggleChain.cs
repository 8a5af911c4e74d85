/*
 * Makes a set of ToggleActions exclusive: whenever one of them toggles, in either direction, every
 * other one is toggled off.
 */
namespace SYDENOR.Common.Utils
{
	public class ToggleChain
	{
		private readonly ToggleAction[] _actions;

		private bool _handling;

		public ToggleChain(params ToggleAction[] actions)
		{
			_actions = actions;
			ToggleAction[] actions2 = this._actions;
			foreach (ToggleAction action in actions2)
			{
				action.Toggled += OnToggled;
			}
		}

		public bool ToggleOff()
		{
			ToggleAction[] actions = _actions;
			// Turns off only the first action that is on, in constructor order, and reports
			// whether such an action was found.
			foreach (ToggleAction action in actions)
			{
				if (action.ToggleOff())
				{
					return true;
				}
			}
			return false;
		}

		private void OnToggled(ToggleAction toggleAction)
		{
			// Turning the others off raises Toggled again, which re-enters this method; the flag
			// stops that nested call from acting.
			if (_handling)
			{
				return;
			}
			_handling = true;
			foreach (ToggleAction action in _actions)
			{
				if (action != toggleAction)
				{
					action.ToggleOff();
				}
			}
			_handling = false;
		}
	}
}
