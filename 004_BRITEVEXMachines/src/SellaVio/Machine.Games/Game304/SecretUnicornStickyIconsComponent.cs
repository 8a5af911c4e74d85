/*
 * Keeps sticky icon entities on the reels during a respin sequence. On initialization it builds
 * two entity systems and hooks the state machine: entering the init or stop state registers, and
 * leaving the stop state unregisters. Registration turns restored sticky icons into entities, one
 * per position. When a non-respin response leaves the stop state, the systems are released and all
 * sticky entities are removed.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Entities;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;


namespace BRITEVEX.Machines.Slots.Games.Game304
{
    internal class SecretUnicornStickyIconsComponent : SlotComponentBase
    {
        private AbstractSystem _antiAccelerationSystem;
        private AbstractSystem _antiBreakingSystem;
        /// <summary>
        /// Makes sure the systems are registered and unregistered only once per respin sequence,
        /// however many stop states are entered.
        /// </summary>
        private bool _registered;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _antiAccelerationSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine, ComponentNames.AccelerationInterpolate);
            _antiBreakingSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine, ComponentNames.BrakingCalculationInfo);
            StateMachine.InitGame.ParamedEntered += RegisterInternal;
            StateMachine.Stop.ParamedEntered += RegisterInternal;
            StateMachine.Stop.ParamedExited += Unregister;
        }

        private void RegisterInternal(SpinResponseEx current, SpinResponseEx previous)
        {
            Register(current.IsRespin(), current.ViewReels, current.RestoredIconsIndexes);
        }

        internal void Register(bool isRespin, List<List<int>> viewReels, object[] restoredIndexes)
        {
            // A non-respin response leaves existing entities alone; they are cleaned up in
            // Unregister.
            if (!isRespin)
            {
                return;
            }

            if (!_registered)
            {
                _registered = true;
                _antiAccelerationSystem.Register();
                _antiBreakingSystem.Register();
            }

            for (var i = 0; i < viewReels.Count; i++)
            {
                // Reel 0 never gets sticky entities.
                if (i == 0)
                {
                    continue;
                }

                var reel = viewReels[i];
                for (var line = 0; line < reel.Count; line++)
                {
                    var iconId = reel[line];
                    if (!SecretUnicornConst.StickyIcons.Contains(iconId) ||
                        !SecretUnicornUtils.GetRestoredIndexes(restoredIndexes).Contains(line*Params.SlotColumns + i))
                    {
                        continue;
                    }

                    // Checking first stops repeated stop states from creating a second entity at a
                    // position that already sticks.
                    if (ReelEngineExtension.GetStickyIconEntity(GameEnvironment.ReelEngine, i, line, iconId) == null)
                    {
                        ReelEngineExtension.CreateStickyIconEntity(GameEnvironment.ReelEngine, i, line, iconId);
                    }
                }
            }
        }

        private void Unregister(SpinResponseEx current, SpinResponseEx previous)
        {
            // This runs on every stop exit but tears down only after the respin sequence has
            // ended.
            if (current.IsRespin() || !_registered)
            {
                return;
            }

            _registered = false;
            _antiAccelerationSystem.Unregister();
            _antiBreakingSystem.Unregister();
            GameEnvironment.ReelEngine.StopAllAnimations();
            ReelEngineExtension.RemoveAllStickyIconEntities(GameEnvironment.ReelEngine.EntitiesEngine);
        }
    }
}
