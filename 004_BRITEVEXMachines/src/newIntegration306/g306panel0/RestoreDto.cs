/*
 * Holds the restored bonus state: the room, the round, the selections with their raw values, and
 * one display label per selection. States is built from Values in round 1 and from key positions
 * in round 2.
 */
using System.Collections.Generic;
using Evtero;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class RestoreDto : DtoBase
    {
        public int CurrrentRound;
        public List<int> SelectedIndexes;
        public List<FastString> States;
        public List<int> Values;
        public int WeaponCount;
        public int TotalWeaponCount;
        public int WolfLifes;
        public int PersonIndex;
        public string PanelPath;
    }
}
