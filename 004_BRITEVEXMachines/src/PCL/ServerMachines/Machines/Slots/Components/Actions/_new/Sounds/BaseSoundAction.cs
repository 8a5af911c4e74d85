/*
 * Base for sound actions. Build yields a FuncAction that does nothing when no sound was given.
 * Otherwise it tries to post the subclass's state name to an ancestor state machine, and calls the
 * subclass's direct sound operation only when no such ancestor exists.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	public abstract class BaseSoundAction : BaseAction
	{
		private readonly bool _executeOnEnd;
		protected BaseSoundSceneObject Sound { get; private set; }

		protected abstract string StateName { get; }

		protected BaseSoundAction(BaseSoundSceneObject sound, bool executeOnEnd = true)
		{
			_executeOnEnd = executeOnEnd;
			Sound = sound;
		}

		protected override AbstractIntervalAction Build()
		{
			return BuildSoundAction();
		}

		protected abstract void ExecuteSoundAction();

		private AbstractIntervalAction BuildSoundAction()
		{
			return new FuncAction(() =>
			{
				if (Sound == null)
					return;
				if (TryPostEvent())
					return;
				ExecuteSoundAction();
			}, _executeOnEnd);
		}

		protected bool TryPostEvent()
		{
			// Returning false here is what makes the caller fall back to the subclass's direct
			// play or stop call.
			var eventHandler = Sound.GetParentWithRequiredState(StateName);
			if (eventHandler == null)
				return false;
			eventHandler.PostStateMachineEvent(StateName);
			return true;
		}
	}
}
