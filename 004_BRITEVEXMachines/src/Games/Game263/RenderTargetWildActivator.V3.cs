/*
 * Node-based part of a wild activator. It posts state machine events to a shared renderer node and
 * to the node of the addressed reel. StartNodes uses states chosen by animation number, StopNodes
 * returns both nodes to Default, and NodesAnimationDuration reads the duration of the renderer
 * state's enter action.
 */
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	internal partial class RenderTargetWildActivator
	{
		private readonly ControlNode _rendererNode;
		private readonly ControlNode[] _reelNodes;

		public RenderTargetWildActivator(ControlNode renderer, ControlNode[] reels)
		{
			_rendererNode = renderer;
			_reelNodes = reels;
		}

		private bool IsNodeActivator
		{
			// True only when a reel node array was given.
			get { return _reelNodes != null; }
		}

		private bool HasNodes(int reelNumber)
		{
			// A reel number past the array, a null renderer or a null reel node each make the
			// caller skip.
			return reelNumber < _reelNodes.Length && _rendererNode != null && _reelNodes[reelNumber] != null;
		}

		private void StartNodes(IReelActivatorParameters parameters)
		{
			if (!HasNodes(parameters.ReelNumber)) return;

			_rendererNode.PostStateMachineEvent(GetRendererState(parameters.AnimationNumber));
			_reelNodes[parameters.ReelNumber].PostStateMachineEvent(GetReelState(parameters.AnimationNumber));
		}

		private void StopNodes(IReelActivatorParameters parameters)
		{
			if (!HasNodes(parameters.ReelNumber)) return;

			_rendererNode.PostStateMachineEvent(Default);
			_reelNodes[parameters.ReelNumber].PostStateMachineEvent(Default);
		}

		private float NodesAnimationDuration(IReelActivatorParameters parameters)
		{
			if (!HasNodes(parameters.ReelNumber) || _rendererNode.StateMachine == null) return 0f;

			var state = _rendererNode.StateMachine.FindStateById(GetRendererState(parameters.AnimationNumber));

			// A missing state or enter action gives a duration of 0, as a missing state machine
			// does above.
			return state != null && state.EnterAction != null ? state.EnterAction.Duration : 0f;
		}
	}
}
