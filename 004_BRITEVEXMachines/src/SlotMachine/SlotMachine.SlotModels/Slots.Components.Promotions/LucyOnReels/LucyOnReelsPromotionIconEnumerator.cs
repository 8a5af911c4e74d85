/*
 * Wraps another icon enumerator to keep the promo icon off the reels during free spins. Every call
 * is passed through to the wrapped enumerator. When GetNext yields an icon for which IsPromoIcon
 * holds and the slot is in free spins, a substitute is drawn from the start-game response's reels
 * instead. The system-aware properties forward to the wrapped enumerator only when it implements
 * the matching interface.
 */
using System;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using ReelsEngine.Systems;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    internal partial class LucyOnReelsPromotionIconEnumerator : IIconEnumerator, ISymbolPlacementSystemAware, IEntityCacheSystemAware
    {
        /// <summary>
        /// Step added to the enumeration index on each try while searching for a replacement icon.
        /// </summary>
        private const int IconOffset = 7;
        private readonly IIconEnumerator _currentEnumerator;
        private readonly int _promoIcon;
        private readonly SlotStateProvider _slotState;
        private readonly StartGameResponseEx _startGameResponse;
        /// <summary>
        /// Icons never accepted as replacements: the long-icon ids plus every symbol index from the
        /// slot params.
        /// </summary>
        private readonly List<int> _bigIconsIndexes;

        public LucyOnReelsPromotionIconEnumerator(IIconEnumerator currentEnumerator, int promoIcon, SlotStateProvider slotState, 
            StartGameResponseEx startGameResponse, SlotParams slotParams)
        {
            _currentEnumerator = currentEnumerator;
            _promoIcon = promoIcon;
            _slotState = slotState;
            _startGameResponse = startGameResponse;
            _bigIconsIndexes = new List<int>();
            // Long icons are added first and symbols after; duplicates do not matter, because the
            // list is only searched with Contains.
            _bigIconsIndexes.AddRange(slotParams.LongIcons.Select(i => i.Icon));
            _bigIconsIndexes.AddRange(slotParams.Symbols.Select(i => i.Index));
        }

        public void SetInitialReels(List<List<int>> initialReels)
        {
            _currentEnumerator.SetInitialReels(initialReels);
        }

        public void SetSpinedReels(List<List<int>> spinedReels)
        {
            _currentEnumerator.SetSpinedReels(spinedReels);
        }

        public int GetNext(int reelIndex, uint entityEnumerationIndex)
        {
            int icon = _currentEnumerator.GetNext(reelIndex, entityEnumerationIndex);
            // Outside free spins the promo icon passes through unchanged.
            if (IsPromoIcon(icon) && _slotState.IsFreespins)
            {
                return GetCorrectionIcon(reelIndex, entityEnumerationIndex);
            }
            return icon;
        }

        public int GetInitial(int reelIndex, uint entityEnumerationIndex)
        {
            return _currentEnumerator.GetInitial(reelIndex, entityEnumerationIndex);
        }

        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            _currentEnumerator.SetWinTapes(reel, tapes);
        }

        public void SetWinIndex(int reel, int line, int winIndex)
        {
            _currentEnumerator.SetWinIndex(reel, line, winIndex);
        }

        public void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            _currentEnumerator.SetMappedWinIndex(reel, line, enumerationId);
        }

        private int GetCorrectionIcon(int reelIndex, uint entityEnumerationIndex)
        {
            // Free-spin reels are used when the response has them, otherwise the spun reels. They
            // are indexed with the wrapped enumeration index first and reelIndex second.
            List<List<int>> reels = _startGameResponse.FreeSpinsReels ?? _startGameResponse.SpinedReels;
            int icon;
            // Example: index 3 with 20 entries tries 10, 17, then 24 % 20 = 4. The search stops at
            // the first icon that is neither promo nor in _bigIconsIndexes.
            do
            {
                entityEnumerationIndex += IconOffset;
                icon = reels[(int)(entityEnumerationIndex%reels.Count)][reelIndex];
            } while (IsPromoIcon(icon) || _bigIconsIndexes.Contains(icon));
            return icon;
        }

        public SymbolPlacementSystem SymbolPlacementSystem
        {
            get
            {
                // The getter returns null, and the setter does nothing, when the wrapped
                // enumerator lacks the interface.
                var systemAware = _currentEnumerator as ISymbolPlacementSystemAware;
                return systemAware == null ? null : systemAware.SymbolPlacementSystem;
            }
            set
            {
                var systemAware = _currentEnumerator as ISymbolPlacementSystemAware;
                if (systemAware != null)
                {
                    systemAware.SymbolPlacementSystem = value;
                }
            }
        }

        public EntityCacheMappingSystem EntityCacheMappingSystem
        {
            get
            {
                var systemAware = _currentEnumerator as IEntityCacheSystemAware;
                return systemAware == null ? null : systemAware.EntityCacheMappingSystem;
            }
            set
            {
                var systemAware = _currentEnumerator as IEntityCacheSystemAware;
                if (systemAware != null)
                {
                    systemAware.EntityCacheMappingSystem = value;
                }
            }
        }
    }
}
