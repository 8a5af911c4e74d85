/*
 * Wraps a caller's reel config and derives the internal layout from it: a line count with room
 * beyond the visible slot, and a slot height spanning those lines. All other values pass through
 * from the wrapped config unchanged.
 */
using Evtero;
using ReelsEngine.Components;
using System;

namespace ReelsEngine
{
	public class InternalReelsConfig : IReelsConfig
	{
		protected readonly IReelsConfig _config;
		
		private readonly Vector2D _slotSize;
		private readonly int _lineCount;
		private readonly int _additionalLines;
		
		public InternalReelsConfig(IReelsConfig config)
		{
			_config = config;
			// Converts the offset into whole symbols, rounded and made positive. A zero
			// SymbolSize.Y makes the quotient non-finite, which Convert.ToInt32 rejects with
			// OverflowException.
			_additionalLines = Math.Abs(Convert.ToInt32(config.Offset.Y / config.SymbolSize.Y));
			// For example, slot 300, symbol 100 and offset -100 give 1 additional line,
			// ceil(3)+1+1 = 5 lines and a slot height of 100*4 = 400.
			_lineCount = (int)Math.Ceiling(config.SlotSize.Y / config.SymbolSize.Y) +  1 + _additionalLines;
			_slotSize = new Vector2D(config.SlotSize.X, config.SymbolSize.Y * (_lineCount - 1) );
		}
		
		public InternalReelsConfig(IReelsConfig config, int spareLines)
		{
			_config = config;
			_additionalLines = Math.Abs(Convert.ToInt32(config.Offset.Y / config.SymbolSize.Y));
			// Same as above, with the caller's spare line count in place of the fixed 1.
			_lineCount = (int)Math.Ceiling(config.SlotSize.Y / config.SymbolSize.Y) + spareLines + _additionalLines;
			_slotSize = new Vector2D(config.SlotSize.X, config.SymbolSize.Y * (_lineCount - 1) );
		}

		public virtual int ReelCount
		{
			get { return _config.ReelCount; }
		}
		
		public virtual int LineCount
		{
			get { return _lineCount; }
		}
		
		public virtual Vector2D SlotSize
		{
			get { return _slotSize; }
		}
		
		public virtual Vector2D SymbolSize
		{
			get { return _config.SymbolSize; }
		}
		
		public virtual Vector2D Offset
		{
			get { return _config.Offset; }
		}

		public virtual int AdditionalLines
		{
			get
			{
				// One more than the offset lines, which is 2 in the example above.
				return _additionalLines + 1;
			}
		}
		
		public virtual float FPS
		{
			get { return _config.FPS; }
		}
		
		public virtual Func<float, float, float, float> GetStartEasing(int reelIndex)
		{
			return _config.GetStartEasing(reelIndex);
		}

		public virtual Func<float, float, float, float> GetStopEasing(int reelIndex)
		{
			return _config.GetStopEasing(reelIndex);
		}
	}
}
