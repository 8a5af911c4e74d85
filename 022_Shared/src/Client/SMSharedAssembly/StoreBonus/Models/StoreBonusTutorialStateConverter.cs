/*
 * Maps between stored tutorial-state strings and StoreBonusTutorialStates in both directions,
 * using one lookup table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.StoreBonus.Models
{
    public class StoreBonusTutorialStateConverter
    {
        private static readonly Dictionary<string, StoreBonusTutorialStates> TutorialStringToState = new Dictionary<string, StoreBonusTutorialStates>()
        {
            ["0"] = StoreBonusTutorialStates.NotShown,
            ["COLLECT_BUTTON_INTRODUCTION"] = StoreBonusTutorialStates.PPStepShown
        };

        public readonly string StateData;
        public readonly StoreBonusTutorialStates State;

        public StoreBonusTutorialStateConverter(string data)
        {
            StateData = data;
            // The match ignores case, so "collect_button_introduction" gives PPStepShown. On a
            // miss, TryGetValue sets State to the enum's default. A null data throws.
            TutorialStringToState.TryGetValue(data.ToUpperInvariant(), out State);
        }

        public StoreBonusTutorialStateConverter(StoreBonusTutorialStates state)
        {
            State = state;
            // If no entry has this state, FirstOrDefault returns a pair with a null Key, so
            // StateData falls back to "0".
            var data = TutorialStringToState.FirstOrDefault(x => x.Value == state).Key;
            StateData = data ?? "0";
        }
    }
}
