/*
 * Drives the free-spin counter for a machine with several reel engines. A holder node takes a
 * state chosen by how many game fields will be active, and a bitmap text node shows the remaining
 * count. A free-spin start is detected differently here: it depends on whether the bonus manager
 * feature has a next feature queued. Hiding only resets the holder state.
 */
using System.Linq;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator
{
    internal class MultiEngineFreeSpinsIndicatorComponent : FixedFreeSpinsIndicatorComponent
    {
        /// <summary>
        /// The number of active fields that maps to state "show0". Each field above it raises the
        /// suffix by one.
        /// </summary>
        private const int MinFreeSpinGameFields = 2;

        private readonly MultiEngineReelConfigComponent _config;
        private readonly IMultiEngineSwitcher _switcher;
        private readonly IManageableFeatureProvider _manageableFeatureProvider;

        private ControlNode _fsCounterHolder;
        private BitmapTextNode _fsCounter;

        public MultiEngineFreeSpinsIndicatorComponent(MultiEngineReelConfigComponent config, IMultiEngineSwitcher switcher, IManageableFeatureProvider manageableFeatureProvider)
        {
            _config = config;
            _switcher = switcher;
            _manageableFeatureProvider = manageableFeatureProvider;
        }

        protected override bool IsBeginFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            // Unlike the base check, IsBonus and the gift flag are ignored. A pending next feature
            // on the bonus manager means the response is not treated as a start.
            return !_manageableFeatureProvider.GetFeatureById(FeatureKey.BonusManagerId).HasNextFeature && !current.IsScatter && current.FreeSpins.IsBegin;
        }

        protected override void OnInitialize()
        {
            // Both nodes are looked up by id in the root scene before the base initialization
            // runs.
            _fsCounterHolder = GameEnvironment.RootScene.FindById<ControlNode>("fs_indicator");
            _fsCounter = GameEnvironment.RootScene.FindById<BitmapTextNode>("fs_counter");

            base.OnInitialize();
        }

        protected override void ShowIndicator()
        {
            // The state is chosen before the base call updates the counter text, so both reflect
            // CurrentResponse.
            var state = GetCounterHolderState(_switcher.GetWillBeActiveGameFields(_config.EnginesCount, CurrentResponse));
            _fsCounterHolder.ToState(state);

            base.ShowIndicator();
        }

        private static string GetCounterHolderState(int[] fields)
        {
            var gameFieldsCount = fields.Length;
            // Example: 2 fields give "show0" and 3 give "show1". With 0 or 1 fields the result is
            // "default", the same state HideIndicator uses.
            return gameFieldsCount >= MinFreeSpinGameFields ? string.Format("show{0}", (gameFieldsCount - MinFreeSpinGameFields)) : "default";
        }

        protected override void UpdateIndicator(SpinResponseEx response)
        {
            _fsCounter.ChangeText(response.FreeSpins.Count);
        }

        protected override void HideIndicator()
        {
            // Only the holder state changes. The counter text keeps its last value.
            _fsCounterHolder.ToState("default");
        }
    }
}
