namespace BRITEVEX.Machines.Slots.Games.Game323 {
	using System.Collections.Generic;
	using ReelsEngine;
	using ReelsEngine.Systems;

	internal class CelticShoresIconEnumerator : DefaultIconEnumerator, ISymbolPlacementSystemAware {
		private readonly List<int> _wildIcons;
		//We should place wilds on first and second places on win line only. Remember number of added wilds.
		private readonly int[] _wildsNextIcons;
		
		public SymbolPlacementSystem SymbolPlacementSystem { get; set; }
		
		public CelticShoresIconEnumerator(int reelCount, int lineCount, List<int> wildIcons) : base(reelCount, lineCount) {
			_wildIcons = wildIcons;
			_wildsNextIcons = new int[reelCount];
		}
		
		public void WildsNextClear() {
			for (int i = 0; i < _wildsNextIcons.Length; i++) {
				_wildsNextIcons[i] = 0;
			}
		}
		
		public override void SetMappedWinIndex(int reel, int line, uint enumerationId) {
			base.SetMappedWinIndex(reel, line, enumerationId);
			if ((line == (int) (_lineCount - 1) && _wildIcons.Contains(_winTapes[reel][line]) 
					&& !_wildIcons.Contains(_winTapes[reel][line - 1]))) {
				
				//Replace icons on all reel if “3 wild” is on last row only
				int nextIcon = GetNext(reel, enumerationId);
				for (int i = -1; i > -3; i--) {
					SymbolPlacementSystem.SetDrawableId(nextIcon, reel, (uint) (enumerationId + i));
				}
			} else if (IsAloneWildOnFirstRow(reel, line)) {
				//Every time wild is on first line: should be two more icons on win line after wild.
				int nextIcon = GetNext(reel, enumerationId);
				for (int i = 1; i < CelticShoresConstants.MIN_STACKED_WILDS_COUNT; i++) {
					SymbolPlacementSystem.SetDrawableId(nextIcon, reel, (uint) (enumerationId + i));
				}
			}
		}
		
		public override int GetNext(int reelIndex, uint enumerationIndex) {
			if (0 < _spinedReels.Count) {
				int mappedWinIndex = -1;
				if (_mappedWinIndex[reelIndex] != null) {
					mappedWinIndex = System.Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
				}
				if (-1 != mappedWinIndex) {
					if (IsAloneWildOnFirstRow(reelIndex, mappedWinIndex)) {
						_wildsNextIcons[reelIndex] = CelticShoresConstants.MIN_STACKED_WILDS_COUNT - 1;
					}
					return _winTapes[reelIndex][mappedWinIndex];
				}
				
				if (0 < _wildsNextIcons[reelIndex]) {
					--_wildsNextIcons[reelIndex];
					return _winTapes[reelIndex][0];
				}
				
				int index = (int) (enumerationIndex % _spinedReels.Count);
				if (reelIndex < _spinedReels[index].Count) {
					return _spinedReels[index][reelIndex];
				}
			}
			return 0;
		}
		
		//Alone means it isn't near to icon duplicating by Wild.
		private bool IsAloneWildOnFirstRow(int reel, int line) {
			return 0 == line && _wildIcons.Contains(_winTapes[reel][line]) 
					&& !_wildIcons.Contains(_winTapes[reel][line + 1]);
		}
	}
}
