/*
 * Keeps the first wild icon forced onto the last reel. Initialization caches the last reel index,
 * the first wild icon id and that icon's scene object on the last reel. The wild is forced when
 * init-to-idle triggers. It is forced again when the last reel changes direction, once the wild's
 * hide state finishes. Reel acceleration returns the wild to its default state.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsSunshineWildComponent : SlotComponentBase
    {
		private const string HideStateName = "hide";
        private const string DefaultStateName = "default";

		private int _sunshineWildIndex;
        private int _lastReelIndex;
        private SceneObject _wild;

		protected override void OnInitialize()
        {
            _lastReelIndex = GameEnvironment.ReelEngine.ReelConfig.ReelCount - 1;
            // First throws if WildIcons is empty.
            _sunshineWildIndex = Params.WildIcons.First();

            // The icon's first component is taken as the wild's scene object.
            _wild = (SceneObject)GameEnvironment.ReelEngine.IconModel.Icon(_lastReelIndex, _sunshineWildIndex).Components.All[0];
        }

        protected override void OnStart()
        {
			GameEnvironment.GameStateMachine.InitToIdle.Triggered += InitToIdleOnTriggered;
			GameEnvironment.ReelEngine.ReelDirectionChange += ReelEngineOnReelDirectionChange;
			GameEnvironment.ReelEngine.SlotsAccelerated += ReelEngineOnSlotsAccelerated;
		}

        private void InitToIdleOnTriggered(Evtero.Events.Event e)
        {
            ReplaceWildIcon();
        }

        private async void ReelEngineOnReelDirectionChange(int i)
        {
            // Direction changes on other reels are ignored.
            if (i != _lastReelIndex)
                return;
            await _wild.PostStateMachineEventAsync(HideStateName);

            ReplaceWildIcon();
        }

		protected override void OnStop()
        {
			GameEnvironment.ReelEngine.ReelDirectionChange -= ReelEngineOnReelDirectionChange;
			GameEnvironment.ReelEngine.SlotsAccelerated -= ReelEngineOnSlotsAccelerated;
		}

		private void ReplaceWildIcon()
        {
			// Forces the last reel to the wild icon, passing 33 as the paired list value.
			GameEnvironment.ReelEngine.ForceUpdate(new List<int> { _sunshineWildIndex }, new List<int> { 33 }, _lastReelIndex);
        }

        private void ReelEngineOnSlotsAccelerated()
        {
			// Not awaited; the default state plays on its own.
			_wild.PostStateMachineEventAsync(DefaultStateName);
        }
	}
}
