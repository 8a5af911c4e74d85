/*
 * Drives the sword scene object against one fixed target placeholder. The two Init methods load a
 * MoveInWorldCoordsAction into a caller's activator: a start move from a given object into the
 * placeholder (Duration 500) and a finish move from the placeholder to a given object (Duration
 * 1000). The caller starts the activator. The remaining methods post state-machine events to show,
 * hide or reset the sword.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
	public class CamelotSwordAnimator
	{
		readonly SceneObject _sword, _placeholder;

		public CamelotSwordAnimator(SceneObject sword, SceneObject placeholder)
		{
			_sword = sword;
			_placeholder = placeholder;
		}

		public void SetText(double value)
		{
			_sword.SetText(value);
		}

		public ActionActivator InitStartActivator(ActionActivator activator, SceneObject from)
		{
			var action = new MoveInWorldCoordsAction(_sword, from, _placeholder)
			{
				Duration = 500
			};
			// Overwrites any action already on the activator; nothing runs until the caller calls
			// Start.
			activator.Action = action;
			return activator;
		}

		public ActionActivator InitFinishActivator(ActionActivator activator, SceneObject to)
		{
			var action = new MoveInWorldCoordsAction(_sword, _placeholder, to)
			{
				Duration = 1000
			};
			activator.Action = action;
			return activator;
		}

		public Task ShowSword()
		{
			return _sword.PostStateMachineEventAsync("show");
		}

		public Task ReturnSword()
		{
			return _sword.PostStateMachineEventAsync("hide");
		}

		public void HideSword()
		{
			_sword.PostStateMachineEvent("default");
		}
	}
}
