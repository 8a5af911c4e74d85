/*
 * Supplies the icon shown at a reel slot for an enumeration index. It prefers a stored win tape
 * entry when that index has been mapped to a line, and otherwise cycles through the spun reel
 * rows. SetSpinedReels must be called before GetNext, which reads the spun rows without a null
 * check.
 */
namespace ReelsEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class DefaultIconEnumerator : IIconEnumerator
	{
		public DefaultIconEnumerator(int reelCount, int lineCount)
		{
			_reelCount = reelCount;
			_lineCount = lineCount;
			// Both tables are reel-major, reelCount by lineCount. Mapped indices start at
			// uint.MaxValue to mark lines with no mapping.
			_winTapes = new int[reelCount][];
            _mappedWinIndex = new uint[reelCount][];

			for (int i = 0; i < reelCount; i++)
			{
				_winTapes[i] = new int[lineCount];
                _mappedWinIndex[i] = new uint[lineCount];
                for (int j = 0; j < lineCount; j++)
                {
                    _mappedWinIndex[i][j] = uint.MaxValue;
                }
            }
		}

		#region IIconEnumerator implementation
		public void SetInitialReels(List<List<int>> initialReels)
		{
			for (int i = 0; i < _reelCount; i++)
			{
				for (int j = 0; j < _lineCount; j++)
				{
					// initialReels is indexed line first, so it is transposed into the reel-major
					// win tapes.
					_winTapes[i][j] = initialReels[j][i];
				}
			}
		}

		public void SetSpinedReels(List<List<int>> spinedReels)
		{
			_spinedReels = spinedReels;
		}

		public virtual int GetNext(int reelIndex, uint enumerationIndex)
		{
		    if (_spinedReels.Count > 0)
			{
                int index = -1;
                if (_mappedWinIndex[reelIndex] != null)
                {
                    index = Array.FindIndex(
                        _mappedWinIndex[reelIndex], (arg) => arg == enumerationIndex);
                }

				if (index != -1)
				{
				    return _winTapes[reelIndex][index];
				}
				// Unmapped indices wrap over the spun rows. For example, index 7 with 3 rows picks
				// row 1, and a row shorter than the reel index yields 0.
				var spinePart = (int)((long)enumerationIndex % _spinedReels.Count);
				if (reelIndex < _spinedReels [spinePart].Count) {
					return _spinedReels [spinePart] [reelIndex];
				}
			}
			return 0;
		}

		public int GetInitial(int reelIndex, uint enumerationIndex)
		{
			return GetNext(reelIndex, enumerationIndex);
		}
		#endregion

		public virtual void SetWinTapes(int reel, IEnumerable<int> tapes)
		{
			this._winTapes[reel] = tapes.ToArray();
		}

		public void SetWinIndex (int reel, int line, int winIndex)
		{
			this._winTapes [reel] [line] = winIndex;
		}

		public virtual void SetMappedWinIndex(int reel, int line, uint enumerationId)
		{
			if(line < this._lineCount)
				this._mappedWinIndex[reel][line] = enumerationId;
		}

		protected List<List<int>> _spinedReels;
		protected readonly int[][] _winTapes;
        protected readonly uint[][] _mappedWinIndex;
		protected readonly int _reelCount;
		protected readonly int _lineCount;
	}
}
