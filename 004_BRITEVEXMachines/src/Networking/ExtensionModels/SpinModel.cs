/*
 * Works out whether the spin just played and the spin coming next are regular or free spins, and
 * the transition between them, from one spin response. Most values are read straight from the
 * response. FreeSpinsLeft subtracts gift free spins from the response's free spin count, and many
 * flags compare it with TotalFreeSpins. The model starts in the start-game state; Update clears
 * that flag and records the previous response's free spin counts.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class SpinModel : ISpinModel
    {
        private readonly SpinResponseEx _spinResponseEx;
        private bool _isStartGame;
        private int _previousFreeSpins;
        private int _previousFreeSpinsCount;

        public SpinModel(SpinResponseEx spinResponseEx)
        {
            _spinResponseEx = spinResponseEx;
            _isStartGame = true;
        }

        public void Update(SpinResponseEx previousSpinResponseEx)
        {
            _isStartGame = false;
            _previousFreeSpins = previousSpinResponseEx.Spin.FreeSpinsLeft;
            _previousFreeSpinsCount = previousSpinResponseEx.FreeSpins.Count;
        }

        public bool IsStartGame
        {
            get { return _isStartGame; }
        }

        public bool IsFreeSpinsScatterType
        {
            get
            {
                // Only these four scatter types count as free-spin scatters, and only when the
                // response reports a scatter at all.
                return IsScatter &&
                       (ScatterType == "FREE_SPINS" || ScatterType == "INCREASE_FREE_SPINS_WITHOUT_WIN"
                        || ScatterType == "FREE_SPINS_WITH_PROGRESSIVE" || ScatterType == "FREE_SPINS_AT_BONUS_LOGIC");
            }
        }

        public bool NextSpinWillBeFirstFreeSpin
        {
            // Left equals total only before any free spin is played. Example: total 10 and left 10
            // means the first free spin is next.
            get { return FreeSpinsLeft == TotalFreeSpins && NextSpinWillBeFreeSpin; }
        }

        public bool WereFreeSpinsAdded
        {
            get { return FreeSpinsWon > 0; }
        }

        public bool WasFreeSpinsLastRound
        {
            // No free spins remain, yet the response still reports a free-spin total, so the free
            // spin just played was the last one.
            get { return _spinResponseEx.FreeSpins.Count == 0 && TotalFreeSpins > 0; }
        }

        public bool WasFreeSpinsFirstRound
        {
            // Example: total 10 and left 9 means the first free spin was just played.
            get { return FreeSpinsLeft == TotalFreeSpins - 1; }
        }

        public int FreeSpinsModeId
        {
            get { return _spinResponseEx.FreeSpinModeId; }
        }

        public int FreeSpinsMultiplier
        {
            get { return _spinResponseEx.FreeSpinsMultiplier; }
        }

        public int TotalFreeSpins
        {
            get { return _spinResponseEx.TotalFreeSpins; }
        }

        public int FreeSpinsLeft
        {
            // Example: 12 free spins in the response with 2 of them gifts gives 10.
            get { return _spinResponseEx.FreeSpins.Count - GiftFreeSpinsLeft; }
        }

        public int GiftFreeSpinsLeft
        {
            get { return _spinResponseEx.GiftFreeSpins; }
        }

        public bool NextSpinWillBeRandomFreeSpins
        {
            get { return _spinResponseEx.RandomFreeSpins; }
        }

        public bool NextSpinWillBeRegular
        {
            // Random free spins make the next spin non-regular even when the free spin list is
            // empty.
            get { return (_spinResponseEx.FreeSpins.Count == 0) && !NextSpinWillBeRandomFreeSpins; }
        }

        public bool NextSpinWillBeFreeSpin
        {
            get { return HasFreeSpin && FreeSpinsLeft > 0; }
        }

        public bool NextSpinWillBeGift
        {
            get { return false; }
        }

        public bool IsScatter
        {
            get { return _spinResponseEx.Scatter; }
        }

        public int FreeSpinsWon
        {
            get { return _spinResponseEx.FreeSpinsWon; }
        }

        public int RetriggerFreeSpinsWon
        {
            // Spins won when a free spin series is just starting are the initial award, not a
            // retrigger, so they report 0.
            get { return NextSpinWillBeFirstFreeSpin ? 0 : FreeSpinsWon; }
        }

        public string ScatterType
        {
            get { return _spinResponseEx.ScatterType; }
        }

        public bool WasFreeSpin
        {
            get
            {
                // Catches the final free spin: free spins existed, the spin was not a gift and
                // none remain. The second operand covers a pending free spin that is not the
                // first.
                bool wasFreeSpin = HasFreeSpin && !WasGiftSpinType &&
                                   FreeSpinsLeft == 0;
                return (NextSpinWillBeFreeSpin && !NextSpinWillBeFirstFreeSpin) || (wasFreeSpin);
            }
        }

        public bool WasRegularSpin
        {
            // Entering the first free spin still means the spin just played was regular.
            get { return (!HasFreeSpin) || NextSpinWillBeFirstFreeSpin; }
        }

        public bool WasGiftSpinType
        {
            get { return false; }
        }

        private bool HasFreeSpin
        {
            get { return NextSpinWillBeRandomFreeSpins || TotalFreeSpins > 0; }
        }



        public SpinsTransition SpinsTransition
        {
            get
            {
                // The checks are tried in order and the first match wins, so a free-spin series
                // ending outranks the later cases.
                if (WasFreeSpin && NextSpinWillBeRegular)
                {
                    return SpinsTransition.FreeSpinsToRegularSpins;
                }
                if (WasFreeSpin && NextSpinWillBeGift)
                {
                    return SpinsTransition.FreeSpinsToGiftSpins;
                }
                if (WasRegularSpin && NextSpinWillBeFreeSpin)
                {
                    return SpinsTransition.RegularSpinsToFreeSpins;
                }
                if (WasGiftSpinType && NextSpinWillBeFreeSpin)
                {
                    return SpinsTransition.GiftSpinsToFreeSpins;
                }
                if (WasGiftSpinType && NextSpinWillBeRegular)
                {
                    return SpinsTransition.GiftSpinsToRegular;
                }
                return SpinsTransition.None;
            }
        }

        public SpinsMode PreviousSpinMode
        {
            get
            {
                // WasRegularSpin is tested first, so on entry to free spins the previous mode
                // reports regular.
                if (WasRegularSpin)
                {
                    return SpinsMode.RegularSpin;
                }
                if (WasFreeSpin)
                {
                    return SpinsMode.FreeSpin;
                }
                if (WasGiftSpinType)
                {
                    return SpinsMode.GiftSpin;
                }
                return SpinsMode.RegularSpin;
            }
        }

        public SpinsMode NextSpinsMode
        {
            get
            {
                if (NextSpinWillBeRegular)
                {
                    return SpinsMode.RegularSpin;
                }
                if (NextSpinWillBeFreeSpin)
                {
                    return SpinsMode.FreeSpin;
                }
                if (NextSpinWillBeGift)
                {
                    return SpinsMode.GiftSpin;
                }
                return SpinsMode.RegularSpin;
            }
        }

        public int GetTotalBetSpinAmount(int averageTotalBetId)
        {
            // First throws when no AVERAGE_TOTAL_BET state with this id exists. This count is the
            // divisor in JackpotComponent's average total bet.
            return _spinResponseEx.FeatureStates
                .Where(feature => feature.FeatureType == "AVERAGE_TOTAL_BET" && feature.FeatureId == averageTotalBetId)
                .Select(feature => feature.GetFeatureStateValue("TOTAL_SPINS_AMOUNT", Convert.ToInt32)).First();
        }
    }
}
