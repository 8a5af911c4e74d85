/*
 * Collects cheat entries, each made of a list of integer arrays, a SpinCheat kind and a name.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.Game.BonusGames;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class SpecificCheatConfigs
    {
        public SpecificCheatConfigs()
        {
            Data = new List<System.Tuple<List<int[]>, SpinCheat, string>>();
        }

        public List<System.Tuple<List<int[]>, SpinCheat, string>> Data { get; private set; }


        /// <summary>
        /// Wraps the single value in a list holding one one-element array and tags it
        /// BottomLineBonusGameLine.
        /// </summary>
        public void AddSurpiseBonus(int value, string name)
        {
            var dataToSend = new List<int[]>
            {
                new[] {value},
            };

            Data.Add(new System.Tuple<List<int[]>, SpinCheat, string>(dataToSend, SpinCheat.BottomLineBonusGameLine, name));
        }
    }
}
