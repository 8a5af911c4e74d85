/*
 * Switches free-spin backgrounds on a multi-engine slot by posting state machine events to a list
 * of scene nodes. OnInitialize collects the background node and one reel_bg_N node per engine,
 * skipping any that are not found. SetFreeSpinBg posts fs and SetRegularSpinBg posts default to
 * every collected node. The free-spin start and stop handlers subscribed in OnStart come from the
 * base class.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	internal class MultiEngineFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
	{
		private const string BackgroundName = "background";
		private const string ReelBackgroundTemplate = "reel_bg_{0}";
		private const string FsStateName = "fs";
		private const string DefaultStateName = "default";

		private readonly MultiEngineReelConfigComponent _configComponent;
		private List<ControlNode> _freeSpinObjects;

		public MultiEngineFreeSpinsBackgroundComponent(MultiEngineReelConfigComponent configComponent)
		{
			_configComponent = configComponent;
		}

		protected override void OnInitialize()
		{
			// If none of the nodes exist, the list stays empty and posting states does nothing.
			_freeSpinObjects = new List<ControlNode>(_configComponent.EnginesCount);
			var backgroundObject = GameEnvironment.RootScene.FindById<ControlNode>(BackgroundName);
			if (backgroundObject != null)
			{
				_freeSpinObjects.Add(backgroundObject);
			}

			// With three engines this probes reel_bg_0, reel_bg_1 and reel_bg_2, searching twice
			// for each one that exists.
			for (int i = 0; i < _configComponent.EnginesCount; ++i)
			{
				if (GameEnvironment.RootScene.FindById<ControlNode>(String.Format(ReelBackgroundTemplate, i)) != null)
				{
					_freeSpinObjects.Add(GameEnvironment.RootScene.FindById<ControlNode>(String.Format(ReelBackgroundTemplate, i)));
				}
			}
		}

		protected override void OnStart()
		{
			GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
			GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
		}

		protected override void OnStop()
		{
			GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
			GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
		}

		public override void SetFreeSpinBg()
		{
			PostEventToAllFsObjects(FsStateName);
		}

		protected override void SetRegularSpinBg()
		{
			PostEventToAllFsObjects(DefaultStateName);
		}

		private void PostEventToAllFsObjects(string state)
		{
			foreach (var o in _freeSpinObjects)
			{
				o.PostStateMachineEvent(state);
			}
		}
	}
}
