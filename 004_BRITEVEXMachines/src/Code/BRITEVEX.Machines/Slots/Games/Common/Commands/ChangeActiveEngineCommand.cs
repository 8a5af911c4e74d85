/*
 * Makes the reel engine at the given index active, deactivates every other engine, and then posts
 * the given slot state event to the root scene node's state machine.
 */
using Evtero.Scene.V3;
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class ChangeActiveEngineCommand : ICommand
	{
		private readonly int _reelEngineIndex;
		private readonly ReadOnlyCollection<ReelEngine> _reelEngines;
		private readonly ControlNode _rootSceneObject;
		private readonly string _slotState;

		public ChangeActiveEngineCommand(IReadOnlyCollection<ReelEngine> reelEngines, int reelEngineIndex, ControlNode rootSceneObject, string slotState)
		{
			// The argument must be a ReadOnlyCollection, because the as cast yields null for any
			// other collection type and Execute indexes this field.
			_reelEngines = reelEngines as ReadOnlyCollection<ReelEngine>;
			_reelEngineIndex = reelEngineIndex;
			_rootSceneObject = rootSceneObject;
			_slotState = slotState;
		}

		public void Execute()
		{
			// An index outside 0..Count-1 leaves every engine inactive.
			for (var i = 0; i < _reelEngines.Count; i++)
			{
				_reelEngines[i].Active = (i == _reelEngineIndex);
			}
			
			_rootSceneObject.PostStateMachineEvent(_slotState);
		}
	}
}
