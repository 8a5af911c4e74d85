/*
 * Supplies integer-keyed spin cheats for reel cheat selection.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model.Game;

namespace BRITEVEX.Machines.UI.Controls
{
    public interface IReelCheatConfig
    {
        Dictionary<int, SpinCheat> ReelCheatList { get; }
    }
}
