/*
 * Compares the previous and current SlotState flags and returns the key actions for entering or
 * leaving free spins, gift free spins and respins. The actions come in a fixed order: free-spin
 * starts, then free-spin stops, then the respin start or stop. Each predicate tests that every bit
 * of one flag is set.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public class SlotStateProviderTool
    {
        public List<SlotStateKeyAction> GetKeyAction(SlotState previous, SlotState current)
        {
            var actionList = new List<SlotStateKeyAction>();
            // Moving out of a free-spin respin does not count as starting regular free spins. When
            // both free-spin kinds start together, the else-if gives the regular one priority.
            if (IsRegularFreeSpins(current) && !IsRegularFreeSpins(previous) && !IsFreespinRespin(previous))
            {
                actionList.Add(SlotStateKeyAction.StartGeneralFreeSpins);
            }
            else if (IsGiftFreeSpinsState(current) && !IsGiftFreeSpinsState(previous))
            {
                actionList.Add(SlotStateKeyAction.StartGiftFreeSpins);
            }
            // This is added alongside the specific start. For example, a previous state with no
            // free-spin or respin flags and a current state of RegularFreespins gives
            // StartGeneralFreeSpins, then StartFreeSpins.
            if (IsFreeSpinState(current) && !IsFreeSpinState(previous) && !IsFreespinRespin(previous))
            {
                actionList.Add(SlotStateKeyAction.StartFreeSpins);
            }
            // A state that is still in a free-spin respin keeps free spins running.
            // BeforeStopFreeSpins is always added before StopFreeSpins.
            if (!IsFreeSpinState(current) && !IsFreespinRespin(current) && IsFreeSpinState(previous))
            {
                actionList.Add(SlotStateKeyAction.BeforeStopFreeSpins);
                actionList.Add(SlotStateKeyAction.StopFreeSpins);
            }
            // The gift stop takes precedence, so at most one specific stop is added per
            // transition.
            if (!IsGiftFreeSpinsState(current) && IsGiftFreeSpinsState(previous))
            {
                actionList.Add(SlotStateKeyAction.StopGiftFreeSpins);
            }
            else if (!IsRegularFreeSpins(current) && !IsFreespinRespin(current) && IsRegularFreeSpins(previous))
            {
                actionList.Add(SlotStateKeyAction.StopGeneralFreeSpins);
            }
            if (IsRegularRespin(current) || IsFreespinRespin(current))
            {
                if (!IsRegularRespin(previous) && !IsFreespinRespin(previous))
                {
                    actionList.Add(SlotStateKeyAction.StartGeneralRespin);
                }
            }
            if (!IsRegularRespin(current) && !IsFreespinRespin(current))
            {
                if (IsRegularRespin(previous) || IsFreespinRespin(previous))
                {
                    actionList.Add(SlotStateKeyAction.StopGeneralRespin);
                }
            }
            return actionList;
        }

        public bool IsRegularFreeSpins(SlotState state)
        {
            return (state & SlotState.RegularFreespins) == SlotState.RegularFreespins;
        }

        public bool IsGiftFreeSpinsState(SlotState state)
        {
            return (state & SlotState.GiftFreespins) == SlotState.GiftFreespins;
        }

        public bool IsFreeSpinState(SlotState state)
        {
            return IsRegularFreeSpins(state) || IsGiftFreeSpinsState(state);
        }

        public bool IsRegularRespin(SlotState state)
        {
            return (state & SlotState.RegularRespin) == SlotState.RegularRespin;
        }

        public bool IsFreespinRespin(SlotState state)
        {
            return (state & SlotState.FreespinRespin) == SlotState.FreespinRespin;
        }
    }
}
