/*
 * Supplies the reel strips used for spinning, with separate copies for regular and free spins.
 * OnStart builds the free-spin copy and subscribes to the free-spin start and stop events, which
 * swap the icon enumerator between the two copies; OnStop unsubscribes. The regular copy is built
 * on first request and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.Helpers;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionIconEnumeratorComponent : IconEnumeratorComponent
    {
        private List<List<int>> _regularSpinedReels;
        private List<List<int>> _freeSpinedReels;
        private readonly int[] _wildIndexes = { 2, 12 };
        protected override void OnStart()
        {
            base.OnStart();
            // Free-spin strips also replace every icon 1 with a random icon from 3 to 11.
            _freeSpinedReels = CorrectWildIcons(StartGameResponse.SpinedReels, new[] { 1 });
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartGeneralFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopGeneralFreespins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartGeneralFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopGeneralFreespins;
        }

        private void OnStopGeneralFreespins(SpinResponseEx obj)
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_regularSpinedReels);
        }

        private void OnStartGeneralFreespins(SpinResponseEx obj)
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_freeSpinedReels);
        }

        protected override List<List<int>> GetSpinedReels()
        {
            return _regularSpinedReels ?? (_regularSpinedReels = CorrectWildIcons(StartGameResponse.SpinedReels, new int[0]));
        }

        private List<List<int>> CorrectWildIcons(List<List<int>> initReels, int[] otherIconsToReplace)
        {
            initReels = initReels.Select(reel => new List<int>(reel)).ToList();
            var jokerMagicNumber = -1;
            var nonWildsCounter = 0;
            var rnd = new System.Random();

            // Walks position c across every reel r before moving to the next position, counting
            // consecutive visited icons that are 2 or 12. On the third in a row, the next six
            // visited entries are overwritten with random icons 3 to 11, and then counting
            // restarts. Example: visiting 2, 12, 2 causes the six entries that follow to be
            // replaced.
            for (var c = 0; c < initReels[0].Count; c++)
            {
                for (var r = 0; r < initReels.Count; r++)
                {
                    // Read before any replacement, so the run check uses the strip's original
                    // icon.
                    var iconIndex = initReels[r][c];
                    if (otherIconsToReplace.Contains(iconIndex))
                    {
                        initReels[r][c] = rnd.Next(3, 12);
                    }

                    if (jokerMagicNumber < 0)
                    {
                        nonWildsCounter = _wildIndexes.Contains(iconIndex) ? nonWildsCounter + 1 : 0;
                        if (nonWildsCounter > 2)//2 is viewSize MachinesConfig.SlotRows - 1
                            jokerMagicNumber = 0;
                    }
                    else
                    {
                        jokerMagicNumber++;
                        initReels[r][c] = rnd.Next(3, 12);
                        if (jokerMagicNumber > 5)
                        {
                            jokerMagicNumber = -1;
                            nonWildsCounter = 0;
                        }
                    }
                }
            }
            return initReels;
        }
    }
}
