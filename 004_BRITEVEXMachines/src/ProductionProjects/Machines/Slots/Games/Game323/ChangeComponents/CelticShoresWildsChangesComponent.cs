/*
 * Swaps the drawable index of stopped reel entities between 2 and 13 as free spins begin and end.
 * Entering either the FreeSpin or the FreeSpinRecovery state turns every 2 into 13. Leaving the
 * EndOfFreeSpins state turns every 13 back into 2, then calls WildsNextClear on the game's icon
 * enumerator when it is a CelticShoresIconEnumerator. OnStart caches the DrawableIndex component
 * index that ChangeWilds reads, and OnStop removes the same three handlers it added.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using Evtero.Scene;
using Evtero.Services;
using MinigameEngine.Model;
using MinigameEngine.SceneObjects;
using ReelsEngine.Components;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Device.Input;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.General;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Services.NRE;
using BRITEVEX.Machines.Services.Resources;
using BRITEVEX.Machines.Services.Slot.Params.Events;
using BRITEVEX.Machines.Services.Slot.Resources;
using BRITEVEX.Machines.Services.Sound;
using BRITEVEX.Machines.Services.View;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Events;
using BRITEVEX.Machines.Slots.Games.Game266;
using BRITEVEX.Machines.Slots.Helpers;
using BRITEVEX.Machines.Slots.HUD.Components;
using BRITEVEX.Machines.Slots.Interfaces;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Interfaces;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Utils;
using BRITEVEX.Shared.Constants;
using BRITEVEX.Shared.Controllers;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    internal class CelticShoresWildsChangesComponent:SlotComponentBase
    {
        /// <summary>
        /// Component index for DrawableIndex, resolved once in OnStart and used by ChangeWilds to
        /// read each entity's current icon as an int.
        /// </summary>
        private Index _drawComponent;

        /// <summary>
        /// FreeSpin and FreeSpinRecovery share one handler, so a fresh free-spin round and a
        /// recovered one get the same swap to 13.
        /// </summary>
        protected override void OnStart()
        {
            _drawComponent = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            GameEnvironment.GameStateMachine.EndOfFreeSpins.Exited += EndOfFreeSpinsOnEntered;
            GameEnvironment.GameStateMachine.FreeSpinRecovery.Entering += FreeSpinRecoveryOnEntered;
            GameEnvironment.GameStateMachine.FreeSpin.Entering += FreeSpinRecoveryOnEntered;
        }
        
        private void FreeSpinRecoveryOnEntered()
        {
            ChangeWilds(false);
        }

        /// <summary>
        /// True maps 13 to 2 and clears the enumerator's pending wilds; false maps 2 to 13. Any
        /// other index is left untouched, so a second call in the same direction changes nothing.
        /// </summary>
        private void ChangeWilds(bool enableOrdinaryWilds)
        {
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                // Rows start at -3, so the three positions with negative row numbers are swapped
                // as well as rows 0 to SlotRows - 1. For example, with SlotRows = 3 each column
                // visits rows -3 through 2.
                for (int j = -3; j < Params.SlotRows; j++)
                {
                    Entity entity = GameEnvironment.ReelEngine.GetStopedEntity(i, j);
                    // A position with no stopped entity returns null and is skipped.
                    if (entity != null)
                    {
                        int iconIndex = entity.Get<int>(_drawComponent);
                        if (enableOrdinaryWilds)
                        {
                            if (iconIndex == 13)
                            {
                                entity.AddComponent(ComponentNames.DrawableIndex, 2);
                            }
                        }
                        else
                        {
                            if (iconIndex == 2)
                            {
                                entity.AddComponent(ComponentNames.DrawableIndex, 13);
                            }
                        }
                    }
                }
            }
            // The enumerator is cleared only on the end-of-free-spins path. The `as` cast yields
            // null for any other enumerator type, and then nothing is called.
            if(enableOrdinaryWilds)
            {
                var iconEnumerator = GameEnvironment.IconEnumerator as CelticShoresIconEnumerator;
                if (iconEnumerator != null)
                {
                    iconEnumerator.WildsNextClear();
                }
            }
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.EndOfFreeSpins.Exited -= EndOfFreeSpinsOnEntered;
            GameEnvironment.GameStateMachine.FreeSpinRecovery.Entering -= FreeSpinRecoveryOnEntered;
            GameEnvironment.GameStateMachine.FreeSpin.Entering -= FreeSpinRecoveryOnEntered;
        }

        private void EndOfFreeSpinsOnEntered()
        {
            ChangeWilds(true);
        }
    }
}
