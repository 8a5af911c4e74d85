/*
 * Maps reel indexes to the SpinCheat a cheat area picks for that reel. The constructor is private,
 * so only the two static instances exist: five reels with Device on reel 3, and three reels with
 * Device on reel 2.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model.Game;

namespace BRITEVEX.Machines.UI.Controls
{
    public sealed class ReelCheatConfig : IReelCheatConfig
    {
        public Dictionary<int, SpinCheat> ReelCheatList { get; private set; }

        private ReelCheatConfig(Dictionary<int, SpinCheat> reelCheatList)
        {
            ReelCheatList = reelCheatList;
        }

        /// <summary>
        /// Each instance is static, so every cheat area using it reads the same dictionary.
        /// </summary>
        public static readonly IReelCheatConfig FiveReelCheatConfig = new ReelCheatConfig(
            new Dictionary<int, SpinCheat>
            {
                { 0, SpinCheat.Bottom},
                { 1, SpinCheat.NearUnplaytable},
                { 2, SpinCheat.Top },
                { 3, SpinCheat.Device},
                { 4, SpinCheat.Unplaytable}
            });

        public static readonly IReelCheatConfig ThreeReelCheatConfig = new ReelCheatConfig(
            new Dictionary<int, SpinCheat>
            {
                { 0, SpinCheat.Bottom},
                { 1, SpinCheat.NearUnplaytable},
                { 2, SpinCheat.Device}
            });
    }
}
